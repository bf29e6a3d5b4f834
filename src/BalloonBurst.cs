/*
 * Bursts a balloon when it is clicked or when Burst is called from other code. Bursting plays an
 * optional sound and particles, hides the sprite, sets the star's mass to 1 and then destroys the
 * balloon object after 0.2 seconds.
 */
using UnityEngine;

public class BalloonBurst : BaseBehaviour
{
    [SerializeField]
    private Rigidbody2D starRgBody;
    [SerializeField]
    private GameObject balloonGameObject;
    [SerializeField]
    private SpriteRenderer balloonSprite;
    [SerializeField]
    private AudioClip sound;
    [SerializeField]
    private ParticleSystem patchParticles;

    // Use this for initialization
    void Start()
    {

    }

    void OnMouseDown()
    {
        print("BUHHHHHHHH");
        Burst();
    }

    public void Burst()
    {
        // Each optional reference is skipped when unassigned, but balloonGameObject is always
        // destroyed.
        if (sound != null)
        {
            SoundsManager.instance.soundsSource.PlayOneShot(sound);
        }
        if (patchParticles != null)
            patchParticles.Play();
        if (balloonSprite != null)
            balloonSprite.enabled = false;
        if (starRgBody != null)
            starRgBody.mass = 1;
        StartCoroutine(CreateDelayCoroutine(0.2f, () =>
        {
            Destroy(balloonGameObject);
        }));
    }
}
