/*
 * Awake caches the required PlayerBehavior; Start then places the object at the path's first line
 * point and hands that path to the behavior to follow.
 */
using UnityEngine;
using ALVIVO.Assets;

[RequireComponent(typeof(PlayerBehavior))]
public class WPPPlayer : MonoBehaviour
{
    private PlayerBehavior _behavior;
	public  PlayerPath playerPath;	
	
	private void Awake() 
	{
	   _behavior = gameObject.GetComponent<PlayerBehavior>();
	}
	
	private void Start()
	{	    
        transform.position = playerPath.startPosition;
        _behavior.Move(playerPath);
    }
}
