/*
 * Ends the level the first time a Player-tagged collider enters this trigger. It stops the car's
 * wheel motor and sends OnLevelComplete to the LevelManager, which is found in the scene if not
 * assigned.
 */
using UnityEngine;

public class ExitLevel : MonoBehaviour
{
	private AudioSource tadamAudio;

	private bool isBumped;

	public LevelManager levelManager;

	private void Start()
	{
		this.tadamAudio = base.GetComponent<AudioSource>();
		this.tadamAudio.mute = true;
		if (this.levelManager == null)
		{
			this.levelManager = UnityEngine.Object.FindObjectOfType<LevelManager>();
		}
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D otherObj)
	{
		if (otherObj.CompareTag("Player"))
		{
			if (this.isBumped)
			{
				return;
			}
			this.isBumped = true;
			print("Stop");
			WheelJoint2D wheelJoint = otherObj.GetComponentInChildren<WheelJoint2D>();
			// JointMotor2D is a struct, so the copy is edited and then assigned back.
			JointMotor2D motor = wheelJoint.motor;
			motor.motorSpeed = 0f;
			wheelJoint.motor = motor;
			this.levelManager.SendMessage("OnLevelComplete");
		}
	}
}
