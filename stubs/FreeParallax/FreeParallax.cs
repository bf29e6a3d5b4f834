// Stand-in for the parallax asset: layers of objects that scroll sideways at Speed times their own ratio.
using System.Collections.Generic;
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public float Speed;
    public List<FreeParallaxElement> Elements = new List<FreeParallaxElement>();

    void Update()
    {
        foreach (FreeParallaxElement e in Elements)
            foreach (GameObject o in e.GameObjects)
                o.transform.Translate(Speed * e.SpeedRatio * Time.deltaTime, 0, 0);
    }
}

public class FreeParallaxElement
{
    public List<GameObject> GameObjects = new List<GameObject>();
    public float SpeedRatio;
}
