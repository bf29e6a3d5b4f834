/*
 * Stops every listed fan when the PlayerUpOnDetector on the same object fires; if that detector is
 * absent, nothing is subscribed.
 */
using UnityEngine;

public class FanDisabler : MonoBehaviour {
    public FanTube[] fans;
	// Use this for initialization
	void Start () {
        PlayerUpOnDetector detector = GetComponent<PlayerUpOnDetector>();
        if (detector)
        {
            detector.OnEnter += StopFans;
        }
	}

    void StopFans()
    {
        foreach (FanTube fan in fans)
        {
            fan.Stop();
        }
    }
}
