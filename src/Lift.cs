/*
 * Moves this object between fixed positions, called floors, along its local y axis, or along x
 * when isHorizontal is set. A move can come from the up/down buttons, from MoveToFloor or from the
 * self-moving loop. Start copies floors, starting index and speed from an optional LiftSettings,
 * snaps the object to its current floor, and subscribes to the buttons and to level completion.
 * Move is the shared movement coroutine: it refuses to start while isMoving is set and calls
 * ChangePosition each frame until the target is reached or isStoped is set. Level completion sets
 * isStoped, which ends SelfMove and any move in progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class Lift : BaseBehaviour {

    public MechanismButton buttonUp;
    public MechanismButton buttonDown;
    public MechanismButton buttonDown_2;
    public float[] floorsCoordinates;
    public bool isMoving;
    public AudioSource movingSound;
    public AudioSource stopSound;
    private bool stopIsPlayed;
    public int currentFloorIndex;
    public float speed = 1;

    public bool isSelfMoving;
    public float selfMovingDelay = 2;
    public bool isHorizontal;

    private bool isStoped;

    public LiftSettings liftSettings;
    public Transform rotatingGear;

    // Use this for initialization
    void Start () {

        if (liftSettings != null) {
            floorsCoordinates = liftSettings.floorsCoordinates;
            currentFloorIndex = liftSettings.currentFloorIndex;
            speed = liftSettings.speed;
        }

        if (floorsCoordinates == null || floorsCoordinates.Length == 0)
        {
            // With no floors configured, the lift gets two floors: its current height and two
            // units above it.
            floorsCoordinates = new float[] { transform.position.y, transform.position.y + 2 };
        }

        // Snaps the lift to its current floor; currentFloorIndex must lie within floorsCoordinates
        // or this indexing throws.
        float x, y;
        if (isHorizontal) {
            y = transform.localPosition.y;
            x = floorsCoordinates[currentFloorIndex];
        }
        else {
            y = floorsCoordinates[currentFloorIndex];
            x = transform.localPosition.x;
        }

        transform.localPosition = new Vector3(x, y, transform.localPosition.z);

        if (buttonUp != null) {
            buttonUp.OnClick += OnButtonUpClick;
        }

        if (buttonDown != null) {
            buttonDown.OnClick += OnButtonDownClick;
        }

        if (buttonDown_2 != null) {
            buttonDown_2.OnClick += OnButtonDownClick;
        }

        if(movingSound == null) {
            movingSound = GetComponent<AudioSource>();
        }

        if (isSelfMoving)
        {
            StartCoroutine(SelfMove());
        }
        LevelManager.instance.OnComplete += OnLevelComplete;
    }

    void OnLevelComplete(){
        isStoped = true;
    }

    IEnumerator SelfMove()
    {
        MoveDirection direction = currentFloorIndex == 0 ? MoveDirection.Up : MoveDirection.Down;
        while (!isStoped)
        {
            yield return new WaitForSeconds(selfMovingDelay);
            print("move lift");
            // The direction flips only at the end floors, so the lift sweeps through every floor;
            // with three floors, starting at 0, it visits 1, 2, 1, 0, 1 and so on.
            if (currentFloorIndex == 0)
            {
                direction = MoveDirection.Up;
            }
            else if (currentFloorIndex == floorsCoordinates.Length - 1)
            {
                direction = MoveDirection.Down;
            }

            // Waiting on Move keeps the next delay from starting until the trip is over; if a
            // button move is already running, Move exits at once and the loop just waits again.
            yield return StartCoroutine(Move(direction));
        }
    }


    public void OnButtonUpClick()
    {
        print("up click");
        StartCoroutine(Move(MoveDirection.Up));
    }

    public void OnButtonDownClick()
    {
        print("down click");
        StartCoroutine(Move(MoveDirection.Down));
        print("lift:" + transform.gameObject.name);
    }

    public void MoveToFloor(int toFloorIndex)
    {
        if(currentFloorIndex == toFloorIndex)
        {
            return;
        }

        float currPos = floorsCoordinates[currentFloorIndex];
        float nextPos = floorsCoordinates[toFloorIndex];

        // The direction comes from comparing floor coordinates, not indexes, because Move's loop
        // condition tests the position against the target coordinate.
        MoveDirection direction = currPos < nextPos ? MoveDirection.Up : MoveDirection.Down;
        StartCoroutine(Move(direction, toFloorIndex));
    }

    public IEnumerator Move(MoveDirection direction, int? toFloorIndex = default(int?))
    {
        // A request that arrives during a move is dropped, not queued.
        if (isMoving)
        {
            yield break;
        }

        // Interpolation starts from the actual current position rather than from the stored floor
        // coordinate.
        float currPos = !isHorizontal ? transform.localPosition.y : transform.localPosition.x;
        print("curr pos:" + currPos);

        int nextFloorIndex = 0;

        if (toFloorIndex != null) {
            nextFloorIndex = (int)toFloorIndex;
        } else {
            nextFloorIndex = currentFloorIndex + (direction == MoveDirection.Up ? 1 : -1);
        }
        print("next floor" + nextFloorIndex);

        // A step below floor 0 or past the last floor is ignored, for example Up on the top floor.
        if (nextFloorIndex < 0 || nextFloorIndex >= floorsCoordinates.Length)
        {
            yield break;
        }
        float startTime = Time.time;
        
        float moveTo = floorsCoordinates[nextFloorIndex];
        print("Move to:" + moveTo);
        isMoving = true;
        if (movingSound != null)
        {
            movingSound.Play();
        }
        if (direction == MoveDirection.Up)
        {
            // SmoothStep clamps its fraction at 1, so the position lands exactly on moveTo and
            // this comparison then ends the loop.
            while (!isStoped && (!isHorizontal ? transform.localPosition.y : transform.localPosition.x) < moveTo)
            {
                ChangePosition(currPos, moveTo, startTime);
                yield return null;
            }
        }
        else
        {
            while (!isStoped && (!isHorizontal ? transform.localPosition.y : transform.localPosition.x) > moveTo)
            {
                ChangePosition(currPos, moveTo, startTime);
                yield return null;
            }
        }

        // Also reached when isStoped cut the move short.
        currentFloorIndex = nextFloorIndex;
        isMoving = false;
        print("Stop:" + transform.position.y);
        if (movingSound != null)
        {
            movingSound.Stop();
        }
        // Reset so that the next trip can play the stop sound again.
        stopIsPlayed = false;
    }

    private void ChangePosition(float fromPos, float toPos, float startTime)
    {
        // Fraction of the trip completed; a full trip takes 5 / speed seconds whatever the
        // distance, so 5 s at speed 1 and 2.5 s at speed 2.
        float val = (Time.time - startTime) / 5f * speed;

        // The stop sound plays once, when the trip is 90% done, which is 4.5 s in at speed 1.
        if(stopSound != null && val >= 0.9 && !stopIsPlayed)
        {
            stopSound.Play();
            stopIsPlayed = true;
        }

        float newValue = Mathf.SmoothStep(fromPos, toPos, val);
        Vector3 newPosition;

        if (!isHorizontal)
        {
            newPosition = new Vector3(transform.localPosition.x, newValue, transform.localPosition.z);
        }
        else {
            newPosition = new Vector3(newValue, transform.localPosition.y, transform.localPosition.z);
        }

        if(rotatingGear != null) {
            Vector3 gearDir = (fromPos - toPos) > 0 ? Vector3.back : Vector3.forward;
            Vector3 gearRot = gearDir * Time.deltaTime * 180 * speed;
            // Rotation is scaled by the squared distance moved this frame, times 900, so the gear
            // spins fastest mid-trip and slows as SmoothStep eases in and out at the ends.
            gearRot *= (newPosition - transform.localPosition).sqrMagnitude * 900;
            rotatingGear.Rotate(gearRot);
        }

        transform.localPosition = newPosition;
    }
}
