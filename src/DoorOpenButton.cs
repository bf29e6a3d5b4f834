/*
 * Toggles the linked door when this object's collider is clicked. The bell rings only when the
 * door was closed, and clicks within 0.3 s of an accepted one are ignored.
 */
using UnityEngine;
using System.Collections;

public class DoorOpenButton : MonoBehaviour
{
	public DoorOpeningClosing doorOpening;

	private bool buttonClickedRecentrly;

	private void OnMouseUp()
	{
		print("Open");
		if (buttonClickedRecentrly)
		{
			return;
		}
		buttonClickedRecentrly = true;
		StartCoroutine(DisableRecentlyClicked());
		if (!doorOpening.IsOpen)
		{
			SoundsManager.instance.PlayRingBellSound();
		}
		doorOpening.Open();
	}

	private IEnumerator DisableRecentlyClicked()
	{
		yield return new WaitForSeconds(0.3f);
		buttonClickedRecentrly = false;
	}
}
