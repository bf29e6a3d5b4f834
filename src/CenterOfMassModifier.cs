/*
 * While the player stays in this trigger, the 3D rigidbody's center of mass moves along x to the
 * player's position in this object's local space. The original y and z are kept.
 */
using UnityEngine;

public class CenterOfMassModifier : MonoBehaviour {
    
    public Rigidbody object3d;

    Vector3 vel;

    Vector3 target;
	// Use this for initialization
	void Start () {
        // Starting from the body's own center means only x is ever overwritten.
        target = object3d.centerOfMass;
    }

    // Update is called once per frame
    void Update () {
        
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            var pos = transform.InverseTransformPoint(other.transform.position);
            print("POS:" + pos);
            target.x = pos.x;
            
            object3d.centerOfMass = target;

            object3d.isKinematic = true;
            object3d.isKinematic = false;

            print("c of mass:" + object3d.centerOfMass);
        }
        
    }
    
	  
}
