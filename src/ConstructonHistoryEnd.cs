/*
 * Runs the closing story scene. Every step object starts hidden, then a chain of coroutines
 * reveals two steps with their voice clips, plays a goodbye and fades to the low-sound mixer
 * snapshot. It then animates the next button and finally loads the world map. The screen is kept
 * awake for the whole scene, and level music starts in parallel.
 */
using UnityEngine;
using System.Collections;

public class ConstructonHistoryEnd : MonoBehaviour {
    public GameObject[] steps;
    public AudioClip step01Audio;
    public AudioClip step02Audio;

    public AudioClip step03Audio_Goodbay;
    public Animator nextButtonAnimation;

	void Awake()
	{
		foreach (GameObject step in steps) {
            step.SetActive(false);
        }
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(SoundsManager.instance.PlayLevelBackgroundMusic(MadLevelManager.MadLevel.currentLevelName));
        StartCoroutine(Step_01());
	}

    IEnumerator Step_01()
    {
        yield return new WaitForSeconds(2);
        steps[0].SetActive(true);

        yield return new WaitForSeconds(1);
        SoundsManager.instance.soundsSource.PlayOneShot(step01Audio);

        // Yielding the nested coroutine makes Step_01 wait until Step_02 has finished.
        yield return Step_02();
    }

    IEnumerator Step_02()
    {
        yield return new WaitForSeconds(2);
        steps[1].SetActive(true);

        yield return new WaitForSeconds(2);
        SoundsManager.instance.soundsSource.PlayOneShot(step02Audio);

        yield return new WaitForSeconds(3);
        SoundsManager.instance.soundsSource.PlayOneShot(step03Audio_Goodbay);
        SoundsManager.instance.lowSoundSnapshot.TransitionTo(8);

        yield return new WaitForSeconds(2);
        nextButtonAnimation.Play("Activate");
        // The map loads 31 seconds after Start (2+1+2+2+3+2+19).
        yield return new WaitForSeconds(19);

        SoundsManager.instance.soundsSource.Stop();
        GameManager.instance.LoadLevelByName("WorldsMap");
    }
}
