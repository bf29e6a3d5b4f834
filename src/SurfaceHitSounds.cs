/*
 * Plays an impact sound on each collision, with a volume equal to the squared relative speed
 * divided by multiplier.
 */
using UnityEngine;

public class SurfaceHitSounds : MonoBehaviour {

    public enum SoundType
    {
        beton,
        wood
    }

    public AudioClip customSound;
    public SoundType PlaySound;
    public float multiplier = 81;

    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Vector2 velocity = coll.relativeVelocity;
        float magnitude = velocity.sqrMagnitude;

        print("magn:" + magnitude);
        // With the default multiplier of 81, a hit at speed 9 gives 81 / 81 = 1 and speed 4.5
        // gives 0.25; faster hits give values above 1.
        float vol = magnitude / multiplier;
        print("vol:" + vol);
        // A custom clip takes priority over the SoundType choice.
        if (customSound != null)
        {
            SoundsManager.instance.soundsSource.PlayOneShot(customSound, vol);
        }
        else
        {
            switch (PlaySound)
            {
                case SoundType.beton:
                    SoundsManager.instance.PlayWallBumpingSound(vol);
                    break;
                case SoundType.wood:
                    SoundsManager.instance.PlayWoodBumpingSound(vol);
                    break;
            }
        }
    }
}
