/*
 * Controls the player's car: a click toggles the back-wheel motor between stopped and the default
 * speed, along with smoke, motor sound and animator flags. The direction lives in movingToRight
 * and is carried as the motor's sign, negative for rightwards. ChangeDirection turns the body 180
 * degrees and swaps the wheel anchors. The first Player to wake becomes the static instance. Start
 * must run before any click or direction change because it caches the rigidbody and animators, and
 * it launches an idle coroutine that sounds the horn while the car stands still.
 */
using UnityEngine;
using System;
using System.Collections;

public class Player : BaseBehaviour {
	public const string PLAYER_TAG = "Player";
	public const string CAR_BODY_TAG = "car_body";
	public const string CAR_BODY_FRONT_TAG = "car_body_front";

	/// <summary>
	/// Only the magnitude counts, because StartMoving applies the sign from the current direction,
	/// so -200 and 200 give the same motion.
	/// </summary>
	public int defaultSpeed = -200;

	private Rigidbody2D _rigidbody;
	public WheelJoint2D frontWheel;
	public WheelJoint2D backWheel;

	/// <summary>
	/// Set by the first Player to run Awake; later ones leave it unchanged.
	/// </summary>
	public static Player instance = null;
	public ParticleSystem smoke;
	public GameObject CarBody;
	public GameObject CarBodyGlow;
	public AudioSource motorSound;
	public AudioSource carSoundsSource;
	public AudioClip startSound;
	public AudioClip stopSound;

	private Animator carBodyAnimator;
	[SerializeField]
	private Animator personAnimator;
	/// <summary>
	/// Every Animator on this object and its children, cached in Start; state flags are always
	/// written to all of them together.
	/// </summary>
	private Animator[] childAnimators;
	
	bool movingToRight = true;

	private bool _playerIsFrozen;

	public AudioSource voice;

	public ConstantForce2D _constantForce;

	public bool PlayerIsFrozen
	{
		get
		{
			return _playerIsFrozen;
		}
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		
		if (_constantForce == null) {
			_constantForce = GetComponent<ConstantForce2D>();
		}
	}

	void Start()
	{
		_rigidbody = GetComponent<Rigidbody2D>();
        carBodyAnimator = CarBody.GetComponent<Animator>();
		childAnimators = GetComponentsInChildren<Animator>();

		StartCoroutine(IdleTimer());
	}

	private int idleTimeSec = 0;


	void Update () {
	}

	/// <summary>
	/// Stores the flag and copies it to the frozen bool on every child animator; while frozen,
	/// clicks and the idle horn are ignored.
	/// </summary>
	public void SetPlayerIsFrozen(bool val)
	{
		_playerIsFrozen = val;
		SetChildAnimatrsState ("frozen", val);
	}

	public bool IsMoving
	{
		get {
			// Motion is judged only by the motor speed, not by the body's real velocity.
			return backWheel.motor.motorSpeed != 0;
		}
	}

	public void ChangeDirection()
	{
		movingToRight = !movingToRight;
		JointMotor2D m = backWheel.motor;
		float val = m.motorSpeed;
		// The motor is stopped before the flip, and the old speed is kept in val so its magnitude
		// can be restored afterwards.
		m.motorSpeed = 0;
		backWheel.motor = m;

		_rigidbody.isKinematic = true;

		print ("f:" + transform.forward);
		print ("f:" + Vector3.forward);
		print ("l:" + Vector3.left);
		print ("r:" + transform.right);
		print ("r:" + Vector3.right);

		GameObject go = frontWheel.connectedBody.gameObject;
		Vector3 loc = go.transform.localPosition;
		loc.z = movingToRight ? 1 : -1;
		go.transform.localPosition = loc;
		
		go = backWheel.connectedBody.gameObject;
		loc = go.transform.localPosition;
		loc.z = movingToRight ? 1 : -1;
		go.transform.localPosition = loc;

		Rigidbody2D[] rbs = gameObject.GetComponentsInChildren<Rigidbody2D>();

		// Child bodies are made kinematic so the rotation below moves them without physics pushing
		// back, then they are made dynamic again.
		foreach (Rigidbody2D rb in rbs)
		{
			rb.isKinematic = true;
		}

		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + 180, 0);
		
		foreach (Rigidbody2D rb in rbs)
		{
			rb.isKinematic = false;
		}
		gameObject.transform.Translate(0,0.5f,0);

		

		// After the 180 degree turn the front and back wheels have traded places, so their anchors
		// are exchanged.
		Vector2 anch = frontWheel.anchor;
		frontWheel.anchor = backWheel.anchor;
		backWheel.anchor = anch;
		

		_rigidbody.isKinematic = false;

		// Restores the old magnitude with the new direction's sign: for example, -200 while moving
		// right becomes 200 after turning left. A stopped car stays stopped because Abs(0) is 0.
		m.motorSpeed = (Math.Abs(val)) * (movingToRight ? -1 : 1);
		backWheel.motor = m;		
	}

    void OnMouseUp()
    {
        // Clicks are ignored while the car is frozen, after the level is completed, or while time
        // is paused.
        if (this._playerIsFrozen || LevelManager.instance.isLevelCompleted || Time.timeScale == 0) return;

        CarBodyGlow.SetActive(true);
        // The glow flashes for 0.1 seconds as feedback for the click.
        StartCoroutine (CreateDelayCoroutine (0.1f, () => {
            CarBodyGlow.SetActive(false);
        }));

        SoundsManager.instance.PlayPlayerClickSound(1f);
        
        // Acts as a toggle: a moving car stops and a stopped car starts.
        if (backWheel.motor.motorSpeed != 0)
        {
            StopMoving();
        }
        else
            {
                StartMoving();
                
            }

			// Sent on every accepted click, whether the car started or stopped.
			EventDispatcherExt.Broadcast<OnPointerClickEvent>
				(new OnPointerClickEvent() {targetGameObject = gameObject});
    }

	public void StartMoving()
	{
        JointMotor2D forwardMotor = backWheel.motor;
        // Example: defaultSpeed -200 while moving right gives 200 * -1 = -200.
        forwardMotor.motorSpeed = (Math.Abs(defaultSpeed) * (movingToRight ? -1 : 1));
        backWheel.motor = forwardMotor;
		smoke.Play();
		motorSound.Play();
		// Resets the idle counter, so the horn schedule starts over from the next stop.
		idleTimeSec = 0;
        carBodyAnimator.SetBool("moving", true);
        SetChildAnimatrsState("moving", true);
	}

	public void StopMoving(bool withSounds = true)
	{
        JointMotor2D forwardMotor = backWheel.motor;
        forwardMotor.motorSpeed = 0;
        backWheel.motor = forwardMotor;
        smoke.Stop();
        motorSound.Stop();
        carBodyAnimator.SetBool("moving", false);
        SetChildAnimatrsState("moving", false);

	}

	public void Burn()
	{
		// Stops the car and freezes it, so later clicks and the idle horn are ignored.
		StopMoving (false);
		SetPlayerIsFrozen (true);
		carBodyAnimator.Play ("CarBodyBurn");
		SetChildAnimatrsState("burnt", true);
		SoundsManager.instance.PlayDenySound();
	}

    /// <summary>
    /// Depends on Start having filled childAnimators.
    /// </summary>
    private void SetChildAnimatrsState(string stateName, bool state)
	{
        foreach (Animator anim in childAnimators)
        {
            anim.SetBool(stateName, state);
        }	
	}

	public void PlayVoice(){
		voice.Play ();
	}

	public void StopVoice(){
		voice.Stop ();
	}

	public void BlinkLigts2times()
	{
		carBodyAnimator.Play ("ligts_blink_2times");
	}

	public void TurnHeadToCamera()
	{
        personAnimator.Play("HeadTurnsTo");
	}
	
	/// <summary>
	/// Ticks once a second for the object's whole life. idleTimeSec grows only while the motor is
	/// stopped and resets only in StartMoving, so the horn sounds at 15, 30, 45 and so on stopped
	/// seconds since the last start, skipping any tick that falls while frozen.
	/// </summary>
	IEnumerator IdleTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds (1.0f);
			if (backWheel.motor.motorSpeed == 0)
			{
				idleTimeSec ++;
				if (idleTimeSec % 15 == 0 && _playerIsFrozen == false)
				{
					SoundsManager.instance.PlayHornSound();
				}
			}
		}
	}
}
