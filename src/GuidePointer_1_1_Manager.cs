/*
 * Runs a two-pointer hint. pointer1 shows at first and hides when a click event targets a
 * Player-tagged object. pointer2 appears at frame end after the crate bump message, while buttonUp
 * is unclicked. It hides on a click that targets a pointer_2-tagged object.
 */
using UnityEngine;
using System.Collections;

public class GuidePointer_1_1_Manager : MonoBehaviour
{
	public GameObject pointer1;

	public GameObject pointer2;

	public GameObject crate;

	public ButtonMoveUp buttonUp;

	private void Awake()
	{
		this.pointer1.SetActive(true);
		this.pointer2.SetActive(false);
		// EventDispatcher events are static, so both handlers are removed in OnDestroy; otherwise
		// they would keep firing after this object is gone.
		EventDispatcher<OnPointerClickEvent>.OnEvent += this.OnPointerFingerTargedClicked;
		EventDispatcher<LevelMessageEvent>.OnEvent += this.OnLevelMessage;
	}

	private void OnDestroy()
	{
		EventDispatcher<OnPointerClickEvent>.OnEvent -= this.OnPointerFingerTargedClicked;
		EventDispatcher<LevelMessageEvent>.OnEvent -= this.OnLevelMessage;
	}

	private void OnPointerFingerTargedClicked(Event<OnPointerClickEvent> obj)
	{
		// Unity reports a destroyed component as null.
		if (this == null)
		{
			return;
		}
		print("EVENT!!!!!!!" + obj.data.targetGameObject.tag);
		if (obj.data.targetGameObject.CompareTag("Player"))
		{
			this.pointer1.SetActive(false);
		}
		else if (obj.data.targetGameObject.CompareTag("pointer_2"))
		{
			this.pointer2.SetActive(false);
		}
	}

	private void OnLevelMessage(Event<LevelMessageEvent> obj)
	{
		print("Message event:" + obj.data.message);
		if (obj.data.message == "player_bumps_into_crate" && !this.buttonUp.isClicked)
		{
			base.StartCoroutine(this.ShowPointer2());
		}
	}

	private IEnumerator ShowPointer2()
	{
		yield return new WaitForEndOfFrame();
		this.pointer2.SetActive(true);
	}
}
