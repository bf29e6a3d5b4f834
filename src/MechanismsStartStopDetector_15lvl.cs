/*
 * Stops the second puzzle's fan when the first zone is entered, and enables every listed Lift
 * component when the second zone is entered.
 */
using UnityEngine;

public class MechanismsStartStopDetector_15lvl : MonoBehaviour
{
    public PlayerUpOnDetector detector1;
    public PlayerUpOnDetector detector2_EnableLifts;

    public FanTube puzzle2FanTube;
    public Lift[] lifts;

    // Use this for initialization
    void Start()
    {
        detector1.OnEnter += () => { puzzle2FanTube.Stop(); };
        detector2_EnableLifts.OnEnter += () => 
        { 
            foreach (Lift l in lifts)
	        {
		        l.enabled = true;
	        } 
        };
    }
}
