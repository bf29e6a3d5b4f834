/*
 * Scrolls the object left at speed units per second along its local axis. Once its x reaches
 * -18.5, it is put back at x = 16, so it keeps looping across the view.
 */
using UnityEngine;

public class CloudsMoving : MonoBehaviour
{
	private Vector3 startPosition;

	private Vector3 endPosition;

	private Vector3 vel;

	private float startTime;

	public float speed = 0.1f;

	private void Start()
	{
		this.startPosition = base.transform.position;
		this.endPosition = new Vector3(-18.5f, this.startPosition.y, this.startPosition.z);
		this.startTime = Time.time;
	}

	private void Update()
	{
		base.transform.Translate(Vector3.left * this.speed * Time.deltaTime);
		if (base.transform.position.x <= this.endPosition.x)
		{
			base.transform.position = new Vector3(16f, base.transform.position.y);
		}
	}
}
