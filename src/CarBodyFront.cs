/*
 * Broadcasts an OnCollisionEvent carrying the hit object whenever this car front collides with a
 * tagged object. Untagged objects are skipped, and the door and beton cases add nothing of their
 * own.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarBodyFront : MonoBehaviour {

    static Dictionary<string, int> dm;

    void OnCollisionEnter2D(Collision2D collision)
    {
        string tag = collision.gameObject.tag;
        print("++ Collider " + tag);
        if(tag != "Untagged")
        {
            switch (tag)
            {
                case "door":
                    break;
                case "beton":
                    break;
            }

            new OnCollisionEvent()
            {
                collisonGameObject = collision.gameObject,
            }.Broadcast();
            
        }
    }

}
