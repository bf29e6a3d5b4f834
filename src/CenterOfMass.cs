/*
 * Moves the attached 2D rigidbody's center of mass to the local point (2.3, 0) at start.
 */
using UnityEngine;

public class CenterOfMass : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Rigidbody2D rg2D = GetComponent<Rigidbody2D>();
        rg2D.centerOfMass = new Vector2(2.3f, 0);
        
    }
}
