using UnityEngine;
using MadLevelManager;

public class GroupUnlocker : MonoBehaviour {
	void Start () {
		string[] levels = MadLevel.GetAllLevelNames(MadLevel.Type.Level, MadLevel.defaultGroupName);
		// Starts at 1: each entry unlocks when the one before has at least 6 acquired stars. Entry
		// 0 is never unlocked here.
		for (int i = 1; i < levels.Length; ++i) {
			// unlock group by count acquired starts
			string prev = levels[i - 1];
			string current = levels[i];
			
			int starCount = StarsUtil.CountAcquiredStars(prev);
			if (starCount >= 6 && MadLevelProfile.IsLocked(current)) {
				MadLevelProfile.SetLocked(current, false);

				// level list will change when unlocking group,
				// reload list of levels
				MadLevel.ReloadCurrent();
			}
		}
	}
	
	void Update () {

	}
}
