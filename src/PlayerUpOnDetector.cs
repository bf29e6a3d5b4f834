/*
 * Trigger that records whether an object with the configured tag is inside it, and raises OnEnter
 * or OnExit as tagged objects arrive or leave.
 */
using UnityEngine;

public class PlayerUpOnDetector : MonoBehaviour
{
    private bool _detected = false;
    public string detectTag = "car_body";

    public delegate void Detect();

    public event Detect OnEnter = null;
    public event Detect OnExit = null;

    public bool Detected
    {
        get { return _detected; }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.gameObject.CompareTag(detectTag))
        {
            _detected = true;
            if (OnEnter != null)
            {
                OnEnter();
            }
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (otherCollider.gameObject.CompareTag(detectTag))
        {
            // Any tagged collider that leaves clears the flag, even if another tagged collider is
            // still inside.
            _detected = false;
            if (OnExit != null)
            {
                OnExit();
            }
        }
    }
}
