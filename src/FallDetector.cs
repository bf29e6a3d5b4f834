using UnityEngine;

public class FallDetector : MonoBehaviour
{
	private bool isFalling;

	private void Start()
	{
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// Only the car sets the flag, so the fall sound plays once, when the car falls in.
		if (this.isFalling)
		{
			return;
		}
		if (coll.CompareTag("Player"))
		{
			this.isFalling = true;
			SoundsManager.instance.PlayFallSound(0.7f);
		}
	}
}
