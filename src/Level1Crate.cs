/*
 * On each Player-tagged entry it plays its own bump sound, or the shared wood bump sound if it has
 * none. It then broadcasts the crate bump message that GuidePointer_1_1_Manager listens for.
 */
using UnityEngine;

public class Level1Crate : MonoBehaviour
{
	private AudioSource bumpSound;

	private void Start()
	{
		this.bumpSound = base.GetComponent<AudioSource>();
	}

	private void OnTriggerEnter2D(Collider2D otherObj)
	{
		if (otherObj.CompareTag("Player"))
		{
			print("Bump!!!");
			if (this.bumpSound)
			{
				this.bumpSound.Play();
			}
			else
			{
				SoundsManager.instance.PlayWoodBumpingSound(1f);
			}
			EventDispatcherExt.Broadcast<LevelMessageEvent>(new LevelMessageEvent
			{
				message = "player_bumps_into_crate"
			});
		}
	}
}
