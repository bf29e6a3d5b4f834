/*
 * Carries the player by parenting them to this platform while its detector reports them on it, and
 * restores the parent saved at Start when they leave.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    public PlayerUpOnDetector detector;
    GameObject playerGameObject;
    public Transform basePlayerParent;

    // Use this for initialization
    void Start () {
        basePlayerParent = Player.instance.transform.parent;
        detector.OnEnter += () => {
            Player.instance.transform.parent = transform;
        };

        detector.OnExit += () => {
            Player.instance.transform.parent = basePlayerParent;
        };
	}
}
