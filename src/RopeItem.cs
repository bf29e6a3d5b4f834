using UnityEngine;

public class RopeItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		SpringJoint2D joist = GetComponent<SpringJoint2D>();
		// GetComponentInParent checks this object first, then its ancestors.
		joist.connectedBody = gameObject.GetComponentInParent<Rigidbody2D>();
	}
}
