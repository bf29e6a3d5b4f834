/*
 * Finds the active objects whose names carry a JKPrllx_ number and stores each transform with that
 * number negated. On each frame in which the camera has moved, every layer shifts on x and y by
 * the camera's frame delta times its magnitude, and z is left alone. Nothing runs when no layer is
 * found. A separate accelerometer path low-pass filters Input.acceleration and nudges the camera
 * on x.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Objects named with "JKPrllx_&lt;number&gt;" shift with camera motion in proportion to that
/// number.
/// </summary>
public class JKParallax : MonoBehaviour
{
	private Transform cam;

	private Vector3 prevCamPoint;

	/// <summary>
	/// Accepts an optional minus sign and decimal part anywhere in the name, so Hills JKPrllx_-1.5
	/// gives 1.5 after negation.
	/// </summary>
	private Regex NameRx = new Regex(".*JKPrllx_(\\-?\\d+(\\.\\d+)?).*");

	private List<ParallaxLayer> paralaxLayers = new List<ParallaxLayer>();

	private bool isParalaxEnabled;

	private float smooth = 1f;

	private float maxAccelXDist = 0.5f;

	private float maxAccelYDist = 0.5f;

	private Vector3 defautlAcceleration;

	private Vector3 prevAcceleration;

	private Vector3 lowPassValue = Vector3.zero;

	private Transform accelHookObj;

	private struct ParallaxLayer
	{
		public Transform transform;

		public float magnitude;
	}

	private void Start()
	{
		this.cam = Camera.main.transform;
		this.prevCamPoint = this.cam.position;
		this.defautlAcceleration = Input.acceleration;
		this.prevAcceleration = Input.acceleration;
		// FindObjectsOfType skips inactive objects, so layers disabled at Start are never
		// registered.
		GameObject[] gameObjects = UnityEngine.Object.FindObjectsOfType<GameObject>();
		this.CreateAcceleratorHookGameObject();
		foreach (GameObject gameObject in gameObjects)
		{
			Match match = this.NameRx.Match(gameObject.name);
			if (match.Success)
			{
				ParallaxLayer item;
				item.transform = gameObject.transform;
				// The number is negated. For example, "JKPrllx_0.5" gives -0.5, and the camera's change
				// is taken as prev - current, so when the camera moves +2 on x the layer moves +1.
				item.magnitude = -1f * float.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
				this.paralaxLayers.Add(item);
			}
		}
		print("!((( Parallax Layers:" + this.paralaxLayers.Count);
		if (this.paralaxLayers.Count > 0)
		{
			this.isParalaxEnabled = true;
		}
	}

	private void CreateAcceleratorHookGameObject()
	{
		// Creates an empty object named AcceleratorHook at the world origin.
		this.accelHookObj = new GameObject().transform;
		this.accelHookObj.gameObject.name = "AcceleratorHook";
		this.accelHookObj.position = Vector3.zero;
	}

	private void Update()
	{
		if (!this.isParalaxEnabled)
		{
			return;
		}
		if (this.prevCamPoint != this.cam.position)
		{
			foreach (ParallaxLayer parallaxLayer in this.paralaxLayers)
			{
				Vector3 shift = (this.prevCamPoint - this.cam.position) * (parallaxLayer.magnitude / 1f);
				Vector3 position = parallaxLayer.transform.position;
				parallaxLayer.transform.position = new Vector3(position.x + shift.x, position.y + shift.y, position.z);
			}
		}
		// Stored every frame, so each shift uses only this frame's camera movement.
		this.prevCamPoint = this.cam.position;
	}

	private void ChangeCameraByAccelerator()
	{
		Vector3 acceleration = this.lowpass();
		// Example: acceleration x dropping from 0.2 to 0.1 moves the camera +0.04 on its local x.
		Vector3 shift = (this.prevAcceleration - acceleration) * 0.4f;
		this.cam.Translate(shift.x, 0f, 0f);
		this.prevAcceleration = acceleration;
	}

	private Vector3 lowpass()
	{
		float accelerometerUpdateInterval = 0.01f;
		float lowPassKernelWidthInSeconds = 0.001f;
		// t is 10 and Vector3.Lerp clamps it to 1, so the filter returns the current acceleration
		// unchanged.
		float t = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		this.lowPassValue = Vector3.Lerp(this.lowPassValue, Input.acceleration, t);
		return this.lowPassValue;
	}
}
