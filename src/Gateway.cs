/*
 * On start, gathers the HingeJoint2D components on this object and its children.
 */
using UnityEngine;

public class Gateway : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ConfigureJoints();
	}

    void ConfigureJoints()
    {
        HingeJoint2D[] joints = GetComponentsInChildren<HingeJoint2D>();
        foreach (HingeJoint2D joint in joints)
        {
        }
    }
    
}
