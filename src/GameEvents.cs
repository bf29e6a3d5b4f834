/*
 * Payload structs for game events: a level message, a clicked object, a collided object and an
 * empty star pickup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ClipperLib;
using Water2DTool;


public struct LevelMessageEvent
{
	public string message;
}

public struct OnPointerClickEvent
{
	public GameObject targetGameObject;
}

public struct OnCollisionEvent
{
	public GameObject collisonGameObject;
}

public struct OnStarPickedUpEvent
{
}
