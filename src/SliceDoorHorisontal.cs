/*
 * Slides a beam horizontally between fixed local x positions, −1.85 when closed and 0.05 when
 * open, toggled by a button. Start places the beam at its default state's position, keeping its y
 * and setting z to 2. Toggle picks the opposite state and starts Move. Move ignores requests while
 * a move is running, eases the beam each frame, turns optional gears, then snaps the beam to the
 * target and records the new state.
 */
using UnityEngine;
using System.Collections;

public class SliceDoorHorisontal : MonoBehaviour {

    public enum DoorState
    {
        OPEN,
        CLOSE
    }

    public GameObject balka;
    public MechanismButton button;
    public DoorState defaultState;

    public AudioSource moveAudio;
    public Transform gearTransform;
    public Transform gearShadowTransform;

    private float closeX = -1.85f;
    private float openX = 0.05f;

    private float defaultYPos;

    private bool _isMoving;
    private DoorState state;

    private float speed = 7f;

    public bool IsOpen {
        get
        {
            return state == DoorState.OPEN;
        }
    }

    // Use this for initialization
    void Start () 
    {
        defaultYPos = balka.transform.localPosition.y;

        if(defaultState == DoorState.OPEN)
        {
            balka.transform.localPosition = new Vector3(openX, defaultYPos, 2);
            state = DoorState.OPEN;
        }
        else {
            balka.transform.localPosition = new Vector3(closeX, defaultYPos, 2);
            state = DoorState.CLOSE;
        }
        button.OnClick += Toggle;
	}

    void Toggle()
    {
        // The target comes from state, which changes only when a move finishes, and a click during
        // a move is dropped by Move's guard.
        DoorState toState = state == DoorState.OPEN ? DoorState.CLOSE : DoorState.OPEN;
        StartCoroutine(Move(toState));
    }

    IEnumerator Move(DoorState toState)
    {
        if(_isMoving) {
            yield break;
        }
        float startTime = Time.time;

        Transform balkaTransform = balka.transform;

        float fromPosX, toPosX;
        if (toState == DoorState.OPEN)
        {
            fromPosX = closeX;
            toPosX = openX;
        }
        else
        {
            fromPosX = openX;
            toPosX = closeX;
        }
        
        _isMoving = true;
        moveAudio.Play();
        if(toState == DoorState.CLOSE)
        {
            // SmoothStep clamps its fraction at 1, so x reaches closeX exactly and this comparison
            // then ends the loop.
            while (balkaTransform.localPosition.x > closeX)
            {
                ChangePosition(fromPosX, toPosX, startTime);
                yield return null;
            }
        }
        else {
            while (balkaTransform.localPosition.x < openX)
            {
                ChangePosition(fromPosX, toPosX, startTime);
                yield return null;
            }
        }

        // The final snap keeps y and z fixed and puts the beam exactly on the end position.
        balkaTransform.localPosition = new Vector3(toPosX, defaultYPos, 2);

        state = toState;
        _isMoving = false;
        moveAudio.Stop();
    }

    void ChangePosition(float fromPos, float toPos, float startTime)
    {
        // Each move interpolates from the fixed end position, and a full move takes 5 / speed = 5
        // / 7 ≈ 0.71 s.
        float newXValue = Mathf.SmoothStep(fromPos, toPos, (Time.time - startTime) / 5f * speed);

        balka.transform.localPosition = new Vector3(newXValue, defaultYPos, 2);
        if (gearTransform != null)
        {
            Vector3 gearDir = (fromPos - toPos) > 0 ? Vector3.forward : Vector3.back;
            Vector3 gearRot = gearDir * Time.deltaTime * 60 * speed;
            gearTransform.Rotate(gearRot);
            // Rotated whenever gearTransform is set, so a shadow transform must be assigned along
            // with the gear.
            gearShadowTransform.Rotate(gearRot);
        }
    }
}
