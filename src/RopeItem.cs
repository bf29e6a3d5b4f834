using UnityEngine;

public class RopeItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		SpringJoint2D joint = GetComponent<SpringJoint2D>();
		// The joint's own body is on this object, so the lookup starts at the parent.
		joint.connectedBody = transform.parent.gameObject.GetComponentInParent<Rigidbody2D>();
	}
}
