/*
 * Holds an inspector-set array of pointer objects and has no behavior.
 */
using UnityEngine;

public class GuideHelperManager : MonoBehaviour
{
	public GameObject[] pointers;
}
