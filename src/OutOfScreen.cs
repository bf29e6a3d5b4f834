/*
 * Sends the level manager a DesperateSituation message the first time a Player-tagged collider
 * hits or enters this object.
 */
using UnityEngine;

public class OutOfScreen : MonoBehaviour {
	
	public LevelManager levelManager;
	private bool isBumped = false;
	
	void Start(){
		if (levelManager == null){
			levelManager = FindObjectOfType<LevelManager>();
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		Check(coll.collider);
	}

	void OnTriggerEnter2D(Collider2D collider){
		Check(collider);
	}
	
	void Check(Collider2D coll){
		// The flag limits the message to one per object, even when a collision and a trigger both
		// fire.
		if (isBumped) return;
		if (coll.gameObject.CompareTag("Player")){
			isBumped = true;
			levelManager.SendMessage("DesperateSituation");
		}
	}
}
