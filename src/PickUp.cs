/*
 * Collectible star that, when the player enters its trigger, plays a disappear animation,
 * broadcasts a star-picked-up event and destroys itself two seconds later.
 */
using UnityEngine;
using System.Collections;

public class PickUp : MonoBehaviour {
	public AudioSource plumb;
	private bool isBumped = false;
	
	private Animator animator;
	
	void Awake () {
    }
    void Start()
    {
        animator = GetComponent<Animator>();
    }
	void OnTriggerEnter2D(Collider2D other){
		// Blocks a second broadcast if the player re-enters during the two seconds before the
		// object is destroyed.
		if (isBumped) return;
		if (other.gameObject.CompareTag("Player")){
			isBumped = true;
            animator.SetBool("disapear", true);
            StartCoroutine(DestroyStar());
			EventDispatcherExt.Broadcast<OnStarPickedUpEvent>(new OnStarPickedUpEvent());
        }
	}
	IEnumerator DestroyStar()
	{
        yield return new WaitForSeconds(2f);

        Destroy(gameObject);
	}
}
