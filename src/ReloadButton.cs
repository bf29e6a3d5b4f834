/*
 * On click, plays the click sound and asks the GameManager to restart the level currently loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloadButton : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ReloadCurrentLevel);
    }
    public void ReloadCurrentLevel()
    {
        SoundsManager.instance.PlayClickSound();
        GameManager.instance.RestartCurrentLevel();
    }
}
