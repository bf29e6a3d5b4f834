/*
 * Shows a guide finger once the zone detector fires and hides it when the roller reports a change.
 * The finger starts hidden in Awake, and entering the zone again shows it again.
 */
using UnityEngine;

public class GuideHelperManager_Level_1_10 : GuideHelperManager
{
    public GameObject finger;
    public PlayerUpOnDetector showFingerDetector;
    public RollerControl roller;
    private bool isShown = true;

    void Awake()
    {
        finger.SetActive(false);
        isShown = true;
    }
    // Use this for initialization
    void Start()
    {
        showFingerDetector.OnEnter += ShowFingerZoneDetected;
        roller.OnChange += HideFinger;
    }

    void ShowFingerZoneDetected()
    {
        finger.SetActive(true);
    }

    void HideFinger()
    {
        if (finger.activeSelf)
        {
            finger.SetActive(false);
        }
    }

}
