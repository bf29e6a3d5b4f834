/*
 * Horizontal drag handle clamped between minPosX and maxPosX in world space. Start either derives
 * the limits from the widths of the limit rectangle and handle sprites, or converts values set in
 * the inspector from parent-local x to world x. A drag keeps the point where the handle was
 * grabbed, can ease toward the pointer, and a click event is broadcast on release.
 */
using UnityEngine;

public class SliderButton : MonoBehaviour
{
    /// <summary>
    /// Leaving both limits negative makes Start compute them from limitRect; otherwise both are
    /// read as x positions local to the parent.
    /// </summary>
    [SerializeField]
    private float minPosX= -1f;
    [SerializeField]
    private float maxPosX = -1f;
    public bool isRevert = false;
    public bool useSpeedLimit = false;
    public float speedLimit = 0.2f;
    

    private Vector3 startPos;
    private float offset;
    public GameObject limitRect;
    float limitWidth;
    float sliderWidth;
    private AudioSource dragSoundSource;

	// Use this for initialization
	void Start () {
        
        if (maxPosX < 0 && minPosX < 0)
        {
            limitWidth = limitRect.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2;
            sliderWidth = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            // Travel distance, for example a limit sprite 4 wide gives limitWidth 2, and a handle
            // 1 wide gives 2 - (2 - 0.5) / 2 = 1.25.
            float margin = (limitWidth - (limitWidth - sliderWidth / 2) / 2);
            // A normal slider travels right from its starting x, and a reversed one travels left.
            if (!isRevert)
            {
                minPosX = transform.position.x;
                maxPosX = minPosX + margin;
            }
            else
            {
                maxPosX = transform.position.x;
                minPosX = maxPosX - margin;
            }
        }
        else
        {
            minPosX = transform.parent.TransformPoint(new Vector3(minPosX, 0, 0)).x;
            maxPosX = transform.parent.TransformPoint(new Vector3(maxPosX, 0, 0)).x;
        }
        print("Limit log:" + maxPosX + "x" + minPosX);
        dragSoundSource = GetComponent<AudioSource>();
	}

	void OnMouseDown()
	{
		startPos = gameObject.transform.position;
		float mouseX = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, 0)).x;
		// The offset keeps the grab point under the pointer, so the handle does not jump to the
		// cursor.
		offset = mouseX - startPos.x;
        if (dragSoundSource)
        {
            dragSoundSource.Play();
        }
	}

	void OnMouseUp()
	{
        SoundsManager.instance.PlayClickUpSound();
        if (dragSoundSource)
        {
            dragSoundSource.Stop();
        }

        EventDispatcherExt.Broadcast<OnPointerClickEvent>
            (new OnPointerClickEvent() {targetGameObject = gameObject});
	}

	void OnMouseDrag()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 0));
		float newPos = mousePos.x - offset;
		
        if (useSpeedLimit)
        {
            // SmoothStep with t 0.2 moves only about 10% of the way (smoothed t 0.104) toward the
            // pointer each drag frame, so the handle lags behind fast moves.
            newPos = Mathf.SmoothStep(transform.position.x, newPos, speedLimit);
        }

		// Clamping comes after smoothing, so the limits hold whatever the easing produces.
		if (newPos > maxPosX) newPos = maxPosX;
		else if (newPos < minPosX) newPos = minPosX;
		
		transform.position = new Vector3(newPos, transform.position.y, transform.position.z);
	}
}
