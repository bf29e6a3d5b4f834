/*
 * Runs a stop-the-car puzzle. Entering the zone shows a stop sign and a finger and starts
 * accepting clicks. Clicking the object tagged Player while the player is not moving freezes the
 * player, activates the camera mover zone, lowers the lift after 0.5 seconds and unfreezes after 5
 * seconds. Clicks come from the static EventDispatcher and are gated by hearingClicks.
 */
using UnityEngine;

public class Level_2_Puzzle_1 : BaseBehaviour
{

    public PlayerUpOnDetector detector;
    public Animator stopAnimator;
    public Lift lift;
    public GameObject cameraMoverZone;
    public GameObject finger;

    private bool hearingClicks = false;

    void Awake()
    {
        finger.SetActive(false);
    }

    void Start()
    {
        detector.OnEnter += OnPlayerEnterDetectZone;
        detector.OnExit += OnPlayerExitDetectZone;
        EventDispatcher<OnPointerClickEvent>.OnEvent += OnPointerClicked;

    }

    void LiftDown()
    {
        lift.OnButtonDownClick();
    }

    void OnPlayerEnterDetectZone()
    {
        stopAnimator.SetBool("visible", true);
        finger.SetActive(true);
        hearingClicks = true;
    }

    void OnPlayerExitDetectZone()
    {
        stopAnimator.SetBool("visible", false);
        finger.SetActive(false);
        hearingClicks = false;
        // Unsubscribing here ends click handling for this component, since Start is the only place
        // that subscribes.
        EventDispatcher<OnPointerClickEvent>.OnEvent -= OnPointerClicked;
    }

    void OnDestroy()
    {
        EventDispatcher<OnPointerClickEvent>.OnEvent -= OnPointerClicked;
    }

    void OnPlayerStop()
    {
        finger.SetActive(false);
        Player.instance.SetPlayerIsFrozen(true);
        // Removing the handler lets the stop sequence run only once.
        EventDispatcher<OnPointerClickEvent>.OnEvent -= OnPointerClicked;
        
        cameraMoverZone.SetActive(true);
        
        StartCoroutine(CreateDelayCoroutine(0.5f, () => LiftDown()));
        StartCoroutine(CreateDelayCoroutine(5f, () => {
            stopAnimator.SetBool("visible", false);
            Player.instance.SetPlayerIsFrozen(false);
        }));
    }

    void OnPointerClicked(Event<OnPointerClickEvent> obj)
    {
        if (!hearingClicks)
            return;

        if (obj.data.targetGameObject.CompareTag("Player"))
        {
            if (!Player.instance.IsMoving)
            {
                OnPlayerStop();
            }
        }

    }
}
