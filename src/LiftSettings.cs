/*
 * Holds floor positions, starting floor and speed that a Lift copies in Start.
 */
using UnityEngine;

public class LiftSettings : MonoBehaviour {

   public float[] floorsCoordinates;
   public int currentFloorIndex;
   public float speed = 1;
}
