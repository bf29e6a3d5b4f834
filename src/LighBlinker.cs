/*
 * Flickers a light forever. After each pause, taken in turn from a fixed list, it twice darkens
 * the gloom sprite, hides the rays and plays noise, restoring them in between and afterwards.
 */
using UnityEngine;
using System.Collections;

public class LighBlinker : MonoBehaviour {

    public GameObject raysSprite;
    public GameObject gloom;
    public AudioSource noiseAudio;
	// Use this for initialization
	void Start () {
        StartCoroutine(Blink());
	}

    IEnumerator Blink()
    {
        SpriteRenderer gloomSprite = gloom.GetComponent<SpriteRenderer>();
        Color gloomStartColor = gloomSprite.color;
        Color gloomBlinkColor = gloomStartColor;
        gloomBlinkColor.a = 0.19f;

        float[] intervals = new float[] { 1f, 2f, 1.4f, 3f, 1.2f };

        int i = 0;
        while(true)
        {
            // The pauses cycle through 1, 2, 1.4, 3 and 1.2 seconds, and each flicker then takes
            // 0.25 seconds (0.1 + 0.05 + 0.1).
            yield return new WaitForSeconds(intervals[i++ % intervals.Length]);

            gloomSprite.color = gloomBlinkColor;
            raysSprite.SetActive(false);
            noiseAudio.Play();
            yield return new WaitForSeconds(0.1f);

            gloomSprite.color = gloomStartColor;
            raysSprite.SetActive(true);
            noiseAudio.Pause();
            yield return new WaitForSeconds(0.05f);

            gloomSprite.color = gloomBlinkColor;
            raysSprite.SetActive(false);
            noiseAudio.Play();
            yield return new WaitForSeconds(0.1f);

            gloomSprite.color = gloomStartColor;
            raysSprite.SetActive(true);
            noiseAudio.Pause();

            // This keeps the counter small; after the reset, the next pause is intervals[0] again.
            if (i > 1000)
                i = 0;
            
        }
    }
}
