/*
 * Deactivates the first puzzle's object once the removal zone detector fires.
 */
using UnityEngine;

public class MechanismsStartStopDetector_1_18lvl : MonoBehaviour
{
    public PlayerUpOnDetector puzzle1RemoveDetecter;
    public GameObject puzzle1;

    // Use this for initialization
    void Start()
    {
        puzzle1RemoveDetecter.OnEnter += () => { puzzle1.SetActive(false); };
    }
}
