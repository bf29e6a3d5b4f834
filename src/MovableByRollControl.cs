/*
 * Moves this object along direction by the change in a RollerControl's value, divided by speed,
 * each time the control reports a change. With useLimits, a step whose destination would reach or
 * pass minPos or maxPos is skipped. The control value is still recorded in that case, so the next
 * step is measured from the new value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovableByRollControl : MonoBehaviour {

    public RollerControl control;
    public Vector2 direction = Vector2.right;
    public float speed = 500;

    public bool useLimits;
    public float minPos;
    public float maxPos;

    float prevControlValue;

	// Use this for initialization
	void Start () {
        control.OnChange += Drag;
        prevControlValue = control.Value;
	}

    void Drag()
    {
        if (prevControlValue != control.Value)
        {
            // A control change of 250 with speed 500 moves the object 0.5 units along direction.
            float deltaS = (control.Value - prevControlValue) / speed;
			print ("****** Move val:" + deltaS);

            Vector2 move = direction * deltaS;
            if(useLimits)
            {
                Vector3 pos = transform.localPosition; 
                float dist;
                // Limits test x for any direction with an x component, and y otherwise.
                if (direction.x != 0)
                {
                    dist = pos.x + move.x;
                }
                else
                {
                    dist = pos.y + move.y;
                }
                print("dest val:" + dist);
                if (dist >= maxPos || dist <= minPos)
                {
                    prevControlValue = control.Value;
                    return;
                }
            }


            transform.localPosition = transform.localPosition + (Vector3)move;
        }

        prevControlValue = control.Value;
    }
}
