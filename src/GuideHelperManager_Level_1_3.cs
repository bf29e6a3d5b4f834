/*
 * Shows two tutorial pointers: a slider pointer after the object tagged Player is clicked, and a
 * door-bell pointer when the door zone is entered. Pointer clicks arrive through the static
 * EventDispatcher, while the bell click and zone entries come from component events. Boolean flags
 * stop a pointer from reappearing once it has been used.
 */
using UnityEngine;
using System.Collections;

public class GuideHelperManager_Level_1_3 : GuideHelperManager
{

    public GameObject sliderPointer;
    public GameObject doorBellPointer;
    private bool sliderIsClicked = false;
    private bool doorBellIsClicked = false;
    public MechanismButton doorBellButton;
    public PlayerUpOnDetector doorDetector;
    public PlayerUpOnDetector passFloorDetector;

    void Awake()
    {
        sliderPointer.SetActive(false);
        doorBellPointer.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Subscribed to a static dispatcher, so OnDestroy removes the handler.
        EventDispatcher<OnPointerClickEvent>.OnEvent += OnPointerTargetClick;
        if (doorBellButton != null)
            doorBellButton.OnClick += DoorBellClicked;

        if (doorDetector != null)
        {
            doorDetector.OnEnter += DoorDetected;
        }
        if (passFloorDetector != null)
        {
            // Passing the floor zone hides the slider pointer but leaves sliderIsClicked false, so
            // a later click on the player can show it again.
            passFloorDetector.OnEnter += () => { sliderPointer.SetActive(false); };
        }
    }

    void OnDestroy()
    {
        EventDispatcher<OnPointerClickEvent>.OnEvent -= OnPointerTargetClick;
    }

    void DoorDetected()
    {
        if (!doorBellIsClicked)
        {
            print("+++++++++++++ DOOR DETECTED");
            // Waiting until the end of the frame lets a bell click in the same frame set the flag
            // before the pointer appears.
            StartCoroutine(EnableDoorBellPointer());
        }
    }

    /// <summary>
    /// A destroyed Unity object compares equal to null.
    /// </summary>
    void OnPointerTargetClick(Event<OnPointerClickEvent> obj)
    {
        if (this == null)
        {
            return;
        }
        if (obj.data.targetGameObject.CompareTag("Player"))
        {
            StartCoroutine(EnableSliderPointerWhithDelay());
        }
        else if (obj.data.targetGameObject.CompareTag("pointer_1"))
        {
            sliderPointer.SetActive(false);
            sliderIsClicked = true;
        }
    }

    void DoorBellClicked()
    {
        doorBellPointer.SetActive(false);
        doorBellIsClicked = true;
    }

    IEnumerator EnableDoorBellPointer()
    {
        yield return new WaitForEndOfFrame();
        if (!doorBellIsClicked)
        {
            doorBellPointer.SetActive(true);
            // Setting the clicked flag here makes later door entries do nothing, so the bell
            // pointer shows at most once.
            doorBellIsClicked = true;
        }
    }

    IEnumerator EnableSliderPointerWhithDelay()
    {
        yield return new WaitForSeconds(0.2f);
        // The flag is checked after both waits, so clicking pointer_1 during that time keeps the
        // slider pointer hidden.
        yield return new WaitForEndOfFrame();
        if (!sliderIsClicked)
        {
            sliderPointer.SetActive(true);
        }
    }
}
