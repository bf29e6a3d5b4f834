using UnityEngine;

public class FallDetector : MonoBehaviour
{
	private bool isFalling;

	private void Start()
	{
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// The flag is set before the tag check, so the first collider of any tag uses up the one
		// fall sound.
		if (this.isFalling)
		{
			return;
		}
		this.isFalling = true;
		if (coll.CompareTag("Player"))
		{
			SoundsManager.instance.PlayFallSound(0.7f);
		}
	}
}
