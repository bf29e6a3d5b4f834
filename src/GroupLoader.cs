/*
 * On start, loads the scene whose name was passed in the level manager's arguments.
 */
using UnityEngine;
using MadLevelManager;

public class GroupLoader : MonoBehaviour {
	void Start () {
		MadLevel.LoadLevelByName (MadLevel.arguments);
	}
}
