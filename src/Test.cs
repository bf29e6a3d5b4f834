using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print ("Mouse UP");
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// OnMouseUp fires only if this object has a collider.
	/// </summary>
	void OnMouseUp()
	{
		print ("Mouse UP");
	}
}
