/*
 * On a button click, hands an optional locked body over to physics and sets the animator's
 * "unlocked" and "reverse" bools.
 */
using UnityEngine;

public class LockWithBar : MonoBehaviour {

    public MechanismButton button;
    public GameObject bar;
    public Animator animator;
    public Rigidbody2D lockedRigidbody;
    public bool isReverse;

    // Use this for initialization
    void Start () {
        // The Animator on this object replaces any one assigned in the Inspector.
        animator = GetComponent<Animator>();
        button.OnClick += Unlock;
	}

    void Unlock()
    {
        if (lockedRigidbody != null) {
            lockedRigidbody.isKinematic = false;
        }
        animator.SetBool("unlocked", true);
        animator.SetBool("reverse", isReverse);
    }
}
