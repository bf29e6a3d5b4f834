/*
 * Drives a fan that, while switched on, pushes a target body along direction when the target is
 * inside the fan zone. A button or Stop toggles the rotor motor speed, sound and particles, and
 * LevelManager completion also calls Stop. Update reads two detectors each frame. Outside the fan
 * zone the stored force is cleared, inside the stream a force is added, and elsewhere in the zone
 * only a distance-based value is stored.
 */
using UnityEngine;

public class FanTube : BaseBehaviour
{
    public Transform rotor;
    public HingeJoint2D rotorJoint;
    public MechanismButton button;

    private bool isWorking = false;
    public PlayerUpOnDetector streamDetector;
    public PlayerUpOnDetector fanZoneDetector;
    public AudioSource fanSound;

    public int stopedRotorSpeed = 10;
    public int workingRotorSpeed = 600;
    public int forceValue = 12;
    public Vector2 direction = Vector2.up;

    private float currenForceValue = 0;

    private ParticleSystem particles;

    private Transform playerTransform;
    private Rigidbody2D playerRigidbody;
    public GameObject interactWith;

    // Use this for initialization
    void Start()
    {
        // The joint is always taken from the children here, replacing any inspector value.
        rotorJoint = GetComponentInChildren<HingeJoint2D>();
        SetRotorSpeed(stopedRotorSpeed);
        playerTransform = Player.instance.gameObject.transform;

        if (button != null)
        {
            button.OnClick += Toggle;
        }


        if (interactWith == null)
        {
            interactWith = Player.instance.gameObject;
        }
        
        if (playerRigidbody == null)
            playerRigidbody = interactWith.GetComponent<Rigidbody2D>();


        particles = GetComponentInChildren<ParticleSystem>();

        // The detectors look for car_body when the target is tagged Player, and for the target's
        // own tag otherwise.
        string tag = interactWith.tag;
        if (tag == "Player")
            tag = "car_body";


        streamDetector.detectTag = tag;
        fanZoneDetector.detectTag = tag;

        LevelManager.instance.OnComplete += Stop;

    }

    public void Stop ()
    {
        if(isWorking)
            Toggle ();
    }

    void Update()
    {
        if (!isWorking )
            return;

        if (!fanZoneDetector.Detected)
        {
            // Checking against 0 makes the reset run once per exit rather than on every frame.
            if(currenForceValue != 0)
            {
                currenForceValue = 0;
                SetPlayerForce(0);
            }
            return;
        }

        if (streamDetector.Detected)
        {
            print(@"DETECTED");
            // This is scaled by frame time: at 60 fps with forceValue 12 it is about 12 × 0.0167 ×
            // 260 ≈ 52.
            currenForceValue = forceValue * Time.deltaTime * 260f;
            SetPlayerForce(currenForceValue);
        }
        else
        {
            float dist = Vector2.Distance(rotor.position, playerTransform.position);
            // forceValue * 3 is integer math before the float division, so with forceValue 12 and
            // dist 5 the result is 36 / 5 = 7.2, truncated to 7. Storing a nonzero value makes the
            // reset branch run when the target leaves the zone.
            currenForceValue = (int)(forceValue * 3 / dist);
        }


    }

    private void SetRotorSpeed(int speed)
    {
        // maxMotorTorque always takes workingRotorSpeed, so the stopped and working motors differ
        // only in speed.
        rotorJoint.motor = new JointMotor2D { motorSpeed = speed, maxMotorTorque = workingRotorSpeed };
    }

    void SetPlayerForce(float value)
    {
        print("FORCE:" + value);
        playerRigidbody.AddForce(direction * value);
    }


    void Toggle()
    {
        isWorking = !isWorking;

        if (isWorking)
        {
            SetRotorSpeed(workingRotorSpeed);
        }
        else
        {
            SetRotorSpeed(stopedRotorSpeed);
            // After 0.2 seconds this calls SetPlayerForce(0), which adds a zero vector to the
            // body.
            StartCoroutine(CreateDelayCoroutine(0.2f, () => { SetPlayerForce(0); }));
        }

        Sound(isWorking);
        Particles(isWorking);
    }

    void Particles(bool play)
    {
        if (particles == null)
            return;

        if (play)
            particles.Play();
        else
            particles.Stop();
    }

    void Sound(bool play)
    {
        if (fanSound == null)
            return;
        if (play)
            fanSound.Play();
        else
            fanSound.Stop();
    }
}
