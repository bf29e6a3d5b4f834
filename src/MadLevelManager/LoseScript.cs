/*
 * Clicking this object logs a loss and loads the level select scene, while a Lose label follows
 * the object on screen.
 */
using UnityEngine;

namespace MadLevelManager {
	public class LoseScript : MonoBehaviour {
		void OnMouseDown() {
			Debug.Log("Level lost", this);
			MadLevel.LoadLevelByName("Level Select");
		}
		
		void OnGUI() {
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
			GUI.Label(new Rect(pos.x - 50, Screen.height - pos.y + 100, 100, 50), "Lose");
		}
	}
}
