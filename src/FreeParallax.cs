/*
 * A callback type receiving a parallax, an element, an amount, a GameObject and a Renderer.
 */
using UnityEngine;

public delegate void FreeParallaxElementRepositionLogicFunction(FreeParallax p, FreeParallaxElement element, float amount, GameObject obj, Renderer r);
