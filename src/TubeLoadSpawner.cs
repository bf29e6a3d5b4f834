/*
 * Each button click clones the load template at the template's own position, rotation and scale,
 * parents it to this object and activates it.
 */
using UnityEngine;

public class TubeLoadSpawner : MonoBehaviour {

    public MechanismButton button;
    public GameObject loadTemplate;
    public uint maxSpawnCount;

    uint spawnCount;
    
	// Use this for initialization
	void Start () {
        button.OnClick += SpawnLoad;
	}

    void SpawnLoad()
    {
        GameObject load = Instantiate(loadTemplate, loadTemplate.transform.position, loadTemplate.transform.rotation);
        load.transform.parent = transform;
        load.transform.localScale = loadTemplate.transform.localScale;
        load.SetActive(true);
        spawnCount++;

        // A maxSpawnCount of 0 means no limit; otherwise reaching the count unsubscribes and
        // disables the button, so a value of 3 allows exactly three loads.
        if(maxSpawnCount > 0 && spawnCount >= maxSpawnCount)
        {
            button.OnClick -= SpawnLoad;
            button.Disable();
        }
    }
}
