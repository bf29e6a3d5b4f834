/*
 * Per-level camera sizes that LevelManager uses for the 4:3 range and for an exact 3:2 aspect.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
	public float IPadCameraSize = 4.4f;

	public float Ratio_1_5_CameraSize = 4.06f;
}
