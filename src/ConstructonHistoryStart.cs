/*
 * Plays the opening story scene as a chain of coroutines, each of which waits, reveals the next
 * entry of steps and usually plays a clip through the shared sound source before yielding the next
 * step. All step objects are hidden in Awake, and steps must hold at least six entries, indices 0
 * to 5. The scene ends by fading to the low-sound mixer snapshot, showing the next button and
 * loading Construction_1.
 */
using UnityEngine;
using System.Collections;

public class ConstructonHistoryStart : MonoBehaviour {
	public GameObject[] steps;
    public AudioClip step01_machineWorks;
    public AudioClip step02_wheelBreak;
    public AudioClip step02_phoneCall;
    public AudioClip step03_allo;
    public AudioClip step04_doctorSings;
    public AudioClip step05_doctorsArrives;
    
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
        SoundsManager.instance.soundsSource.PlayOneShot(step01_machineWorks);
        
        // Each Step method yields the next one, so the whole sequence runs as one chain started
        // from Start.
        yield return Step_02();
        
	}
    
    IEnumerator Step_02()
    {
        yield return new WaitForSeconds(3);
        steps[1].SetActive(true);
        
        yield return new WaitForSeconds(1.5f);
        // The second argument is a volume scale, so 0.7 plays this clip quieter; the doctor's song
        // uses 0.8 the same way.
        SoundsManager.instance.soundsSource.PlayOneShot(step02_wheelBreak,0.7f);
        
        yield return Step_02_Phone();
    }
    
    
    
    IEnumerator Step_02_Phone()
    {
        yield return new WaitForSeconds(3);
        steps[2].SetActive(true);
        
        // Here and in Step_03 the clip plays in the same frame the step appears, with no extra
        // wait.
        SoundsManager.instance.soundsSource.PlayOneShot(step02_phoneCall);
        
        yield return Step_03();
    }
    
    IEnumerator Step_03()
    {
        yield return new WaitForSeconds(4);
        steps[3].SetActive(true);
        
        SoundsManager.instance.soundsSource.PlayOneShot(step03_allo);
        
        yield return Step_04();
    }
    
    IEnumerator Step_04()
    {
        yield return new WaitForSeconds(4);
        steps[4].SetActive(true);
        
        yield return new WaitForSeconds(1);
        SoundsManager.instance.soundsSource.PlayOneShot(step04_doctorSings,0.8f);
        
        yield return Step_05();
    }

    IEnumerator Step_05()
    {
        yield return new WaitForSeconds(4);
        steps[5].SetActive(true);
        // TransitionTo(8) blends to the snapshot over 8 seconds, overlapping the final 2- and
        // 8-second waits.
        SoundsManager.instance.lowSoundSnapshot.TransitionTo(8);
        
        yield return new WaitForSeconds(2);
        nextButtonAnimation.Play("Activate");
        yield return new WaitForSeconds(8);
        
        SoundsManager.instance.soundsSource.Stop();
        // The scene changes 33.5 seconds after Start, the steps taking 3, 4.5, 3, 4, 5 and 14
        // seconds in turn.
        GameManager.instance.LoadLevelByName("Construction_1");
    }
    
}
