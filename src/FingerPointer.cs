/*
 * Starts the slide_right animation when isSlide is set; DestroyAfterClick removes this
 * FingerPointer component.
 */
using System;
using UnityEngine;

public class FingerPointer : MonoBehaviour
{
	public GameObject listenToClickObject;

	public bool isSlide;

	private Animator animator;

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
		if (this.isSlide)
		{
			this.animator.SetBool("slide_right", true);
		}
	}

	private void DestroyAfterClick()
	{
		UnityEngine.Object.Destroy(this);
	}
}
