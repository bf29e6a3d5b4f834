/*
 * Wires three buttons to send the lift to floors 0, 1 and 2 through Lift.MoveToFloor, which
 * ignores a request for the floor the lift is already on.
 */
using UnityEngine;

public class LiftNumberButtons : MonoBehaviour {

    public MechanismButton number1;
    public MechanismButton number2;
    public MechanismButton number3;

    public Lift lift;

    // Use this for initialization
    void Start () {
        number1.OnClick += () => MoveTo(0);
        number2.OnClick += () => MoveTo(1);
        number3.OnClick += () => MoveTo(2);
    }

    void MoveTo(int floorIndex)
    {
        lift.MoveToFloor(floorIndex);
    }
}
