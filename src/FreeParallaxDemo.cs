/*
 * Gives the optional cloud a slow rightward drift at start. Each frame, the arrow keys set the
 * parallax speed: left gives 15, right gives -15 and neither gives 0. Left wins when both keys are
 * held.
 */
using UnityEngine;

public class FreeParallaxDemo : MonoBehaviour
{
    public FreeParallax parallax;
    public GameObject cloud;

	// Use this for initialization
	void Start ()
    {
        if(cloud != null)
            cloud.GetComponent<Rigidbody2D>().velocity = new Vector2(0.1f, 0);
	}
    
	// Update is called once per frame
	void Update ()
    {
        if(parallax != null)
        {
            if(Input.GetKey(KeyCode.LeftArrow))
            {
                parallax.Speed = 15.0f;
            }
            else if(Input.GetKey(KeyCode.RightArrow))
            {
                parallax.Speed = -15.0f;
            }
            else
            {
                parallax.Speed = 0.0f;
            }
        }
            
	}
}
