/*
 * Draws its text field as a GUI box on every immediate-mode GUI pass.
 */
using UnityEngine;

namespace MadLevelManager {
	public class Instruction : MonoBehaviour {
		public string text;
		
		void OnGUI() {
			GUILayout.Box(text);
		}
	}
}
