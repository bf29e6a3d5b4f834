/*
 * When the draggable reaches its end point, plays clang and whoosh sounds and lets the held
 * rigidbody fall by making it dynamic.
 */
using UnityEngine;

public class VerevkaSpusk : MonoBehaviour {
	public DraggableEasing verevka;
	public Rigidbody2D fixedRigidbody;
	public AudioClip clangSound;
	public AudioClip whooshSound;

	void Start() {
		verevka.OnEndPointReached += Spusk;
	}

	void Spusk() {
		SoundsManager.instance.soundsSource.PlayOneShot(clangSound);
		SoundsManager.instance.soundsSource.PlayOneShot(whooshSound);
		fixedRigidbody.isKinematic = false;
		verevka.OnEndPointReached -= Spusk;
	}
}
