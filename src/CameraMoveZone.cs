/*
 * When the player enters this trigger, the main camera is eased toward this zone's x and y,
 * keeping its own z, with SmoothDamp. An optional parallax speed follows the camera's velocity.
 * The static locked flag and targetPosition are shared by every zone, so entering a second zone
 * during a move only redirects the target. The zone that started the move clears the lock once the
 * velocity reaches zero.
 */
using UnityEngine;

public class CameraMoveZone : MonoBehaviour {

    public Vector2 cameraNewPosition;
    Vector3 _cameraNewPosition;
    Vector3 cameraCurrentPosition;
    Transform cameraTransform;
    bool isMoving = false;
    float startTime;
    
    Vector3 currentVelocity;

    public FreeParallax parallax;

    public static bool locked = false;

    public static Vector3 targetPosition;

    Transform acceleratorHook;

    // Use this for initialization
    void Start ()
    {
        // Each zone resets the shared static lock when it starts, so a lock left set in an earlier
        // scene does not block moves.
        locked = false;
        
        cameraTransform = Camera.main.transform;
        _cameraNewPosition = new Vector3(cameraNewPosition.x, cameraNewPosition.y, cameraTransform.position.z);

        startTime = Time.time;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        print("ENTER CAMERA MOVER");
        if(other.CompareTag("Player"))
        {
            print("ENTER CAMERA MOVER 2 locked:" + locked);
            targetPosition = _cameraNewPosition;

            if (locked) return;
            
            isMoving = true;
            locked = true;
            cameraCurrentPosition = cameraTransform.position;
            startTime = Time.time;
        }
    }

	
	// Update is called once per frame
	void Update () {
        if (isMoving)
        {
            cameraTransform.position = Vector3.SmoothDamp(cameraTransform.position, targetPosition, ref currentVelocity, 1);

            if (parallax != null)
            {
                // Speed grows with squared velocity: a velocity of (2,0,0) gives 4 * 5 = 20.
                parallax.Speed = currentVelocity.sqrMagnitude * 5;
            }

            if (currentVelocity == Vector3.zero)
            {
                isMoving = false;
                locked = false;
            }
        }
    }
}
