/*
 * Switches the light's animator between red and green through its "is_red" bool; of the two, only
 * Green can be called from other classes.
 */
using UnityEngine;

public class TrafficLights : MonoBehaviour {

    Animator _animator;

	// Use this for initialization
	void Start () {
        _animator = GetComponent<Animator>();
	}

    void Red() {
        _animator.SetBool("is_red", true);
    }
	
	public void Green() {
        _animator.SetBool("is_red", false);
    }
}
