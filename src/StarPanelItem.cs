/*
 * One star slot in the panel, showing either its active or passive image; Activate switches it to
 * active once and sets the animator flag when there is an animator.
 */
using UnityEngine;

public class StarPanelItem : MonoBehaviour {
	public bool isActive = false;
	public GameObject activeImage;
	public GameObject passiveImage;
	
	private Animator animator;
	
	void Awake () {
		animator = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		bool isActivePrev, isPassivePrev;
		if (isActive){
			isActivePrev = true;
			isPassivePrev = false;
		} else {
			isActivePrev = false;
			isPassivePrev = true;
		}
		
		activeImage.SetActive(isActivePrev);
		if (passiveImage != null){
			passiveImage.SetActive(isPassivePrev);
		}
	}
	
	public void Activate()
	{
		// Repeat calls do nothing, so the counter can call Activate again on every lit slot at
		// each pickup.
		if (isActive) return;
		isActive = true;
		if (animator)
		{
			animator.SetBool ("activate", true);
		}
		if (passiveImage)
		{
			passiveImage.SetActive (false);
		}
		activeImage.SetActive (true);
	}
}
