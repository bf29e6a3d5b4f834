/*
 * Toggles a door through the animator's open bool and mirrors it to the room-shadow animator. Each
 * toggle plays the door sound for half a second and raises OnDoorOpen or OnDoorClose. A linked
 * MechanismButton triggers the same toggle with a 0.8 s debounce and notifies LevelManager.
 * Trigger callbacks track whether the car body is inside the doorway, so an open door cannot close
 * on it.
 */
using UnityEngine;
using System.Collections;

public class DoorOpeningClosing : BaseBehaviour
{
	public delegate void OnDoorChange();

	public Animator animator;

	public Animator roomShadowAnimator;

	private bool _isOpen;

	public new BoxCollider2D collider;

	public BoxCollider2D passTrigger;

	private bool isPlayerPassing;

	public MechanismButton button;

	private bool buttonClickedRecentrly;

	public AudioSource doorSoundSource;

	public event OnDoorChange OnDoorOpen;

	public event OnDoorChange OnDoorClose;

	public bool IsOpen
	{
		get
		{
			return _isOpen;
		}
	}

	private void Start()
	{
		if (animator == null)
		{
			animator = base.gameObject.GetComponent<Animator>();
		}
		if (doorSoundSource == null)
		{
			doorSoundSource = base.GetComponent<AudioSource>();
		}
		ConfigureButton();
	}

	private void ConfigureButton()
	{
		if (button != null)
		{
			// Subscribed once in Start, so the button must be assigned before Start for its clicks
			// to reach ButtonClick.
			button.OnClick += this.ButtonClick;
		}
	}

	private IEnumerator DisableRecentlyClicked()
	{
		yield return new WaitForSeconds(0.8f);
		buttonClickedRecentrly = false;
	}

	private void ButtonClick()
	{
		if (!buttonClickedRecentrly)
		{
			buttonClickedRecentrly = true;
			StartCoroutine(DisableRecentlyClicked());
			if (!IsOpen)
			{
				SoundsManager.instance.PlayRingBellSound();
			}
			Open();
			LevelManager.instance.Notify(new OnPointerClickEvent
			{
				targetGameObject = base.gameObject
			});
		}
	}

	public void Open()
	{
		print("OPEN!!!");
		// The toggle is refused only when the door is open with the car inside; a closed door can
		// always open.
		if (_isOpen && isPlayerPassing)
		{
			return;
		}
		// The new state is the inverse of the animator's bool, not of _isOpen. For example, with
		// open false in the animator, _isOpen becomes true.
		_isOpen = !animator.GetBool("open");
		animator.SetBool("open", _isOpen);
		if (roomShadowAnimator != null)
		{
			roomShadowAnimator.SetBool("open", _isOpen);
		}
		if (doorSoundSource != null)
		{
			doorSoundSource.Play();
			// The Stop call is passed to CreateDelayCoroutine with 0.5.
			StartCoroutine(CreateDelayCoroutine(0.5f, delegate
			{
				doorSoundSource.Stop();
			}));
		}
		if (IsOpen)
		{
			// The solid collider is dropped 0.8 s after opening, and IsOpen is checked again then,
			// so a door closed in the meantime stays solid. Closing re-enables the collider at
			// once.
			StartCoroutine(DisableCollider());
			if (this.OnDoorOpen != null)
			{
				this.OnDoorOpen();
			}
		}
		else
		{
			collider.enabled = true;
			if (this.OnDoorClose != null)
			{
				this.OnDoorClose();
			}
		}
	}

	private IEnumerator DisableCollider()
	{
		yield return new WaitForSeconds(0.8f);
		if (IsOpen)
		{
			collider.enabled = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("car_body"))
		{
			isPlayerPassing = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag("car_body"))
		{
			isPlayerPassing = false;
		}
	}
}
