/*
 * Makes this object a dial the user drags around its start position. Each drag step rotates it by
 * the change in the pointer's angle and adds the negated change to Value, which is unbounded.
 * OnChange fires after every change, and steps over 5 degrees play a tick sound.
 */
using UnityEngine;

public class RollerControl : MonoBehaviour
{
    public delegate void Change();
    public event Change OnChange;

    private Vector2 controlPosition;

    private float rolledValue = 0;

    private float prevAngle = 0;

    private Vector3 diff;

    public float Value
    {
        get { return rolledValue; }
    }

    // Use this for initialization
    void Start()
    {
        // The pivot is read once, so later moves of the object do not change it.
        controlPosition = transform.position;
    }

    void OnMouseDown()
    {
        print("!!-DOWN");
        // A new grab starts from the pointer's angle, so the dial does not jump to it.
        prevAngle = Vector3.Angle(Vector3.right, ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - controlPosition).normalized);
    }

    void OnMouseDrag()
    {
        print("DRAG");
        var mpos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var shift = (mpos - controlPosition).normalized;

        float ang = Vector3.Angle(Vector3.right, shift);

        var p = Vector3.Project(shift, Vector3.up);


        // Vector3.Angle is unsigned (0 to 180), so the side of the pivot picks the sign. Above it,
        // moving from 30 to 40 degrees gives a delta of 10, which turns the dial 10 degrees
        // counterclockwise and lowers Value by 10. Below it the subtraction is reversed, so
        // counterclockwise motion is still positive.
        if (prevAngle != ang)
        {
            float delta = 0;
            if (p.y > 0)
            {
                delta = ang - prevAngle;
            }
            else
            {
                delta = prevAngle - ang;
            }
            transform.Rotate(0, 0, delta);
            rolledValue += -delta;
            prevAngle = ang;

            if (Mathf.Abs(delta) > 5)
                SoundsManager.instance.PlayRollTickSound(Random.Range(0.4f, 1.0f));

            if (OnChange != null)
                OnChange();

            print("----------= :" + rolledValue);
        }
    }
}
