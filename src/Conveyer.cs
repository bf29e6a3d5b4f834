/*
 * Runs a conveyor whose Effector2D is enabled only while isWorking is true. A mechanism button
 * toggles it, and each toggle also sets the animators' working flag and starts or stops an
 * optional sound.
 */
using UnityEngine;

public class Conveyer : MonoBehaviour {
    
    public Effector2D effector;
    public MechanismButton button;
    public bool isWorking;
    public Animator[] animators;
    private AudioSource sound;
	void Start () {
        effector = GetComponent<Effector2D>();
        // Start only matches the effector to the inspector value; the animators and sound change
        // on the first Toggle.
        effector.enabled = isWorking;
        button.OnClick += Toggle;
        sound = GetComponent<AudioSource>();
	}


    public void Stop()
    {
        // Stop only toggles a running conveyor, so calling it on an idle one does nothing.
        if(isWorking)
            Toggle();
    }
	
    private void Toggle()
    {
        isWorking = !isWorking;
        effector.enabled = isWorking;
        NotifyAnimators();

        if (sound != null)
        {
            if (isWorking)
            {
                sound.Play();
            }
            else
            {
                sound.Stop();
            }
        }
    }

    private void NotifyAnimators()
    {
        foreach (Animator animator in animators)
        {
            animator.SetBool("working", isWorking);
        }
    }
}
