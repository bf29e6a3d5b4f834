/*
 * Whenever this object's detector reports the player, puts the player back under the moving
 * platform's saved base parent if any other parent is currently set.
 */
using UnityEngine;

public class MovingPlatformClearParentDetector : MonoBehaviour {

    [SerializeField]
    MovingPlatform movingPlatform;
    PlayerUpOnDetector detector;

    // Use this for initialization
    void Start () {
        detector = GetComponent<PlayerUpOnDetector>();
        detector.OnEnter += Detected;
    }

    void Detected()
    {
        if(Player.instance.transform.parent != movingPlatform.basePlayerParent)
        {
            Player.instance.transform.parent = movingPlatform.basePlayerParent;
        }
    }
}
