/*
 * Inspector values for a window panel: whether it pauses, plus a stored and a minimum audio
 * volume.
 */
using UnityEngine;

public class WindowPanelSettings : MonoBehaviour {
    public bool isPausable = false;

    public float storedAudioVolume = 0;
    public float minAudioVolume = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
}
