using UnityEngine;

public class BackgroundMusicStarter : MonoBehaviour {
    
	// Use this for initialization
	void Start ()
    {
        // The coroutine runs on this object and ends if it is destroyed.
        StartCoroutine(SoundsManager.instance.PlayMainThemeBackgroundMusic());
	}
}
