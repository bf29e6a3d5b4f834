/*
 * On start, moves this particle system's renderer to the named sorting layer so it draws in the
 * same order as sprites.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {
    public string sortingLayerName;

	// Use this for initialization
	void Start () {
        ParticleSystem ps = this.GetComponent<ParticleSystem>();
        Renderer r = ps.GetComponent<Renderer>();
        r.sortingLayerName = this.sortingLayerName;
	}
}
