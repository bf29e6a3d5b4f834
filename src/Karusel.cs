/*
 * Drives a carousel's hinge motor from a button. Each click toggles between running at speed 20
 * with a looping sound, and a Stopping coroutine that eases the motor down. Stopping plays an
 * optional stop clip and smooth-damps the speed toward −3 until it is −2 or lower, then sets the
 * motor speed to zero. Restarting cancels any stop still in progress before the running motor is
 * set again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class Karusel : MonoBehaviour {

    public HingeJoint2D circleJoint;
    public MechanismButton button;
    private AudioSource workingSound;
    public AudioClip stopSoundClip;
    bool isMoving;

    private Coroutine stoppingCouroutine;

    void Awake()
    {
        workingSound = GetComponent<AudioSource>();
        // Set in code so the clip repeats for as long as the carousel runs and plays only when
        // Toggle calls Play.
        workingSound.playOnAwake = false;
        workingSound.loop = true;
    }

	// Use this for initialization
	void Start () {
        button.OnClick += Toggle;
	}

    void Toggle()
    {
        isMoving = !isMoving;

        if(isMoving) {
            workingSound.Play();
        }
        else {
            workingSound.Stop();
        }

        if (isMoving) {
            if(stoppingCouroutine != null) {
                StopCoroutine(stoppingCouroutine);
            }
            
            circleJoint.motor = new JointMotor2D() {
                motorSpeed = 20,
                maxMotorTorque = 1000
            };
        }
        else {
            stoppingCouroutine = StartCoroutine(Stopping());
        }
    }

    IEnumerator Stopping()
    {
        float currSpeed = circleJoint.motor.motorSpeed;
        float vel = 0;
        if (stopSoundClip) {
            SoundsManager.instance.soundsSource.PlayOneShot(stopSoundClip);
        }

        // Damping toward −3 rather than 0 lets the speed actually cross −2, so the loop ends
        // instead of approaching its target without reaching it.
        while(currSpeed  > -2) {
            currSpeed = Mathf.SmoothDamp(currSpeed, -3, ref vel, 0.5f);
            circleJoint.motor = new JointMotor2D() {
                motorSpeed = currSpeed,
                maxMotorTorque = 1000
            };
            yield return null;
        }

        circleJoint.motor = new JointMotor2D {
            motorSpeed = 0,
            maxMotorTorque = 1000
        };
    }
}
