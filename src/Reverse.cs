/*
 * Reverses the player's direction when the button is clicked, but only while the player counts as
 * detected here.
 */
using UnityEngine;

public class Reverse : MonoBehaviour {

    public bool PlayerDetected {
        get {
            // The player also counts as present when the optional disk sits below local y −0.25,
            // even if the detector reports nothing.
            return playerDetector.Detected || (disk != null && disk.transform.localPosition.y < -0.25);
        }
    }
    public MechanismButton button;
    public PlayerUpOnDetector playerDetector;
    public GameObject disk;

    // Use this for initialization
    void Start () {
        button.OnClick += OnButtonClick;
        print("----!!!reverse subscr!!!");
    }

    void OnButtonClick()
    {
        print("!!!reverse!!!");
        if (PlayerDetected) {
            print("!!!reverse detect!!!");
            SoundsManager.instance.PlayJumpSound();
            Player.instance.ChangeDirection();
        }
    }
}
