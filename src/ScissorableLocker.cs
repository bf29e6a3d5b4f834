/*
 * Hands a kinematic body over to physics the first time the linked scissors cut, and sets an
 * optional animator's "unlock" bool; later cuts are ignored.
 */
using UnityEngine;

public class ScissorableLocker : MonoBehaviour {

    public Scissors scissors;
    public Rigidbody2D lockedRb;
    public Animator animator;

    bool isUnlocked;

    // Use this for initialization
    void Start () 
    {
        scissors.OnCut += OnCut;
	}

	void OnCut () 
    {
        if (isUnlocked)
                return;
        lockedRb.isKinematic = false;
        isUnlocked = true;
        if(animator != null) {
            animator.SetBool("unlock", true);
        }
	}
}
