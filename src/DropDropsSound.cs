/*
 * Plays the attached AudioSource on every particle collision and records that a hit occurred.
 */
using UnityEngine;

public class DropDropsSound : MonoBehaviour
{
	private bool isBumped;

	private AudioSource dropSound;

	private void Start()
	{
		this.dropSound = base.GetComponent<AudioSource>();
	}

	private void OnParticleCollision(GameObject other)
	{
		this.dropSound.Play();
		this.isBumped = true;
	}
}
