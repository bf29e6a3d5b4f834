/*
 * Loads the group selection scene by name whenever LoadGroups is called.
 */
using UnityEngine;
using MadLevelManager;

public class BackToGroupsScript : MonoBehaviour {

	public void LoadGroups() {
		MadLevel.LoadLevelByName ("Group Select Screen");
	}
	
}
