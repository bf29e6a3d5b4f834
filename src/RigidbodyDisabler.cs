using UnityEngine;

public class RigidbodyDisabler : BaseBehaviour {
	
	/// <summary>
	/// Sent when an incoming collider makes contact with this object's
	/// collider (2D physics only).
	/// </summary>
	/// <param name="collision">Details about the collision.</param>
	void OnCollisionEnter2D(Collision2D collision)
	{
		print (collision.gameObject.name + ":" + (collision.gameObject.CompareTag(Player.PLAYER_TAG) || collision.gameObject.CompareTag(Player.CAR_BODY_TAG)));
		if (collision.gameObject.CompareTag(Player.PLAYER_TAG) ||
			collision.gameObject.CompareTag(Player.CAR_BODY_TAG))
		{
			// Making it kinematic and turning its collider off stops further motion and further
			// contacts during the one-second delay before it is destroyed.
			gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;

			StartCoroutine (CreateDelayCoroutine (
				1.0f,
				() => {
					Destroy(gameObject);
				})
			);
		}
	}
}
