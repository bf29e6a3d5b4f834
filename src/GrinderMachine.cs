/*
 * Runs a rock-grinding trap that the player starts with a button and that shuts itself down eight
 * seconds later. Toggle flips isWorking and sets each animator's "working" bool. When the grinder
 * starts, Toggle also disables the button, starts the sound and the rock spawner, and schedules
 * OutOfScreen. OutOfScreen stops the grinder and the conveyer. Unless the level is complete, it
 * then staggers the cleanup: green light after 1 s, trap and rocks removed after 2 s, and this
 * object destroyed after 4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrinderMachine : BaseBehaviour {

    public GameObject[] rockTemplates;
    public Transform spawnerObject;
    public Transform rocksParent;
    public uint maxRockSpawn = 10;
    public MechanismButton button;
    public Animator[] animators;
    public AudioSource sound;

    public TrafficLights trafficLights;
    public Conveyer conveer;
    public GameObject trap;
    public Animator trapDisablingAnimator;

    private bool isWorking;
    private uint spawnedRocks;
    private Coroutine spawningCoroutine;

	// Use this for initialization
	void Start () {

        if(sound == null)
        {
            sound = GetComponent<AudioSource>();
        }

        button.OnClick += Toggle;
        // Level completion goes through Stop, so a running grinder is switched off and a stopped
        // one is left as it is.
        LevelManager.instance.OnComplete += () => {
            Stop();
        };
	}

    void Stop()
    {
        if(isWorking)
        {
            Toggle();
        }
    }

    void Toggle()
    {
        isWorking = !isWorking;

        foreach(Animator anim in animators)
        {
            anim.SetBool("working", isWorking);
        }

        if(isWorking)
        {   
            button.Disable();
            spawningCoroutine = StartCoroutine(StartRocksSpawning());
            StartCoroutine(CreateDelayCoroutine(8, OutOfScreen));
            sound.Play();
        }
        else
        {
            sound.Stop();
            // The button is disabled when the grinder starts, and a disabled MechanismButton does
            // not raise OnClick, so this branch is reached through Stop.
            StopCoroutine(spawningCoroutine);
        }
    }

    IEnumerator StartRocksSpawning()
    {
        while(true) {
            GameObject rockTempl = rockTemplates[Random.Range(0, rockTemplates.Length)];
            GameObject rock =
                Instantiate(
                    rockTempl,
                    spawnerObject.position,
                    Quaternion.Euler(0, 0, Random.Range(0f, 360f))
                );
            rock.transform.parent = rocksParent;
            // Rocks are scaled uniformly to between 70% and 100% of the template's x scale; a
            // template at 1.0 gives rocks from 0.7 to 1.0.
            float scale = Random.Range(rockTempl.transform.localScale.x * 0.7f, rockTempl.transform.localScale.x);
            rock.transform.localScale = new Vector3(scale, scale, scale);
                
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
        }
    }

    void OutOfScreen()
    {
        Stop();
        conveer.Stop();

        // If the level has ended meanwhile, the staged cleanup is skipped and the machine is
        // removed at once.
        if(LevelManager.instance.isLevelCompleted)
        {
            Destroy(gameObject);
            return;
        }

        StartCoroutine(CreateDelayCoroutine(1, () => {
            trafficLights.Green();
        }));

        StartCoroutine(CreateDelayCoroutine(2, () => {
            Destroy(trap);
            Destroy(rocksParent.gameObject);
            trapDisablingAnimator.SetTrigger("disable");
        }));

        StartCoroutine(CreateDelayCoroutine(4, () => {
            Destroy(gameObject);
        }));
    }
}
