/*
 * When the draggable reaches its end point, plays sounds and triggers spusk on every listed
 * animator. Half a second later it hides the rock sprite and starts the particles, and the rock
 * object is destroyed at 1.2 seconds.
 */
using UnityEngine;

public class VerevkaSpusk_Level_15_RockCrash : BaseBehaviour {
	public DraggableEasing verevka;
	public AudioClip clangSound;
	public AudioClip whooshSound;

	public Animator[] animators;
	public ParticleSystem[] particles;

	public GameObject rockGameObject;
	private SpriteRenderer rockSprite;

	public AudioSource crashSound;
	
	void Start() {
		verevka.OnEndPointReached += Spusk;
		crashSound = GetComponent<AudioSource>();
		rockSprite = rockGameObject.GetComponent<SpriteRenderer>();
	}
	
	void Spusk() {
		SoundsManager.instance.soundsSource.PlayOneShot(clangSound);
		SoundsManager.instance.soundsSource.PlayOneShot(whooshSound);
		// The argument is a delay in samples at a 44.1 kHz reference, so 14000 samples is about
		// 0.32 seconds.
		crashSound.Play (14000);
		foreach (Animator animator in animators)
		{
			animator.SetTrigger("spusk");
		}

		Destroy(rockGameObject, 1.2f);
		StartCoroutine(CreateDelayCoroutine(0.5f, () => 
        {
            rockSprite.enabled = false;
			foreach (ParticleSystem ps in particles)
			{
				ps.Play ();
			}
        }));


		// Unsubscribing makes the sequence run only once.
		verevka.OnEndPointReached -= Spusk;
	}
}
