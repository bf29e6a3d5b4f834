/*
 * Lets an object be dragged with the mouse along a set direction and raises OnEndPointReached when
 * its vertical travel from the press position reaches maxDist. A press stops the animator and
 * records the grab offset, and dragging moves the object by the cursor's displacement masked by
 * direction. Releasing the mouse or reaching the end point restarts the animator on its default
 * state. Only a vertical direction filters cursor motion and checks the end point.
 */
using UnityEngine;

public class DraggableEasing : MonoBehaviour
{
    public Vector2 direction;
    public float maxDist;
    public delegate void EndPointReach();
    Vector3 startPos;
    Vector3 endPos;
    Vector3 offset;
    Vector3 prevCursorPos;
    Animator anim;
    bool endPointReached;

    public event EndPointReach OnEndPointReached;

    void Start()
    {
        startPos = transform.position;
        endPos = startPos + (Vector3)direction * maxDist;
        anim = GetComponent<Animator>();
    }



    void OnMouseDown()
    {
        if (anim != null)
        {
            anim.Stop();
        }

        startPos = gameObject.transform.position;
        endPointReached = false;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Storing the grab offset keeps that point under the cursor, instead of snapping the pivot
        // to it.
        offset = mousePos - startPos;

    }

    void OnMouseUp()
    {
        Revert();
    }

    void Revert()
    {
        if (anim != null)
        {
            print("START ANIMATON");
            // Turning the animator off and on resets it before Play, so it starts from default
            // even after Stop.
            anim.enabled = false;
            anim.enabled = true;
            anim.Play("default");
        }
    }

    void OnMouseDrag()
    {
        Vector3 cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector3 deltaMousePos = prevCursorPos - cursorPos;

        if (direction.y != 0)
        {
            // This skips frames where the cursor did not move vertically or moved against
            // direction, while still updating prevCursorPos. For direction.y = -1, a delta.y below
            // 0 means the cursor rose, so that frame is ignored.
            if (deltaMousePos.y == 0 || (direction.y < 0 && deltaMousePos.y < 0 || direction.y > 0 && deltaMousePos.y > 0))
            {
                prevCursorPos = cursorPos;
                return;
            }
        }
        else
        {
            print(@"Relalise me!!!");

        }

        Vector3 offset = cursorPos - this.offset - transform.position;

        // Only the axes set in direction are kept. For direction (0,-1) and a target 0.5 below the
        // object, offset.y is -0.5, and the result moves the object down by 0.5.
        offset = new Vector3(-offset.x * direction.x, -offset.y * direction.y, 0);

        transform.position += offset;

        prevCursorPos = cursorPos;

        CheckEndPoinDestination();
    }

    private void EndPointReached()
    {
        Revert();
        if (OnEndPointReached != null)
        {
            OnEndPointReached();
        }
    }

    void CheckEndPoinDestination()
    {
        if (direction.y != 0)
        {
            var dist = Mathf.Abs(transform.position.y - startPos.y);
            print("Dist:" + dist);
            // Reaching maxDist resets the animation and raises OnEndPointReached once per press.
            if (dist >= maxDist && !endPointReached)
            {
                endPointReached = true;
                EndPointReached();
            }
        }
    }

}
