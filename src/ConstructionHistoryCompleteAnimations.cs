/*
 * Plays a one-time ending sequence when the PlayerUpOnDetector on the same object fires. The
 * player is stopped and frozen, then lights blink and a horn and a voice play on a timed schedule
 * before the level is completed by message. Start must run before the detector fires, since it
 * both fetches the detector and subscribes to it.
 */
using UnityEngine;
using System.Collections;

public class ConstructionHistoryCompleteAnimations : MonoBehaviour {

    private Player _player;
    private PlayerUpOnDetector _detector;
    [SerializeField]
    private Animator _bigCarAnimator;

    [SerializeField]
    private AudioClip _hornSounds;
    [SerializeField]
    private AudioClip _yehooVoiceSound;

	// Use this for initialization
	void Start () {
        _player = Player.instance;
        _detector = GetComponent<PlayerUpOnDetector>();
        _detector.OnEnter += Complete;
	}

    private void Complete()
    {
        print(@"START COMPLETE ANIMATIONS!!!");
        // Unsubscribing first means a second OnEnter cannot restart the sequence.
        _detector.OnEnter -= Complete;
        _player.StopMoving(true);
        _player.SetPlayerIsFrozen(true);
        StartCoroutine(CompleteAnimations());
    }

    IEnumerator CompleteAnimations()
    {
        yield return new WaitForSeconds(2);
        _player.BlinkLigts2times();
        SoundsManager.instance.soundsSource.PlayOneShot(_hornSounds,1);

        yield return new WaitForSeconds(2);
        _bigCarAnimator.Play("blink_lights");

        yield return new WaitForSeconds(2);

        
        SoundsManager.instance.soundsSource.PlayOneShot(_yehooVoiceSound);

        yield return new WaitForSeconds(0.2f);
        _player.TurnHeadToCamera();

        yield return new WaitForSeconds(0.5f);
        // This is reached 6.7 seconds after Complete (2+2+2+0.2+0.5); SendMessage invokes
        // CompleteLevel on LevelManager by name.
        LevelManager.instance.SendMessage("CompleteLevel");
    }
}
