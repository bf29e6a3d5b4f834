/*
 * Clicking plays the click sound and tells the GameManager to open the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextLevelButton : MonoBehaviour {
    // Use this for initialization
    void Start () {
	   GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        SoundsManager.instance.PlayClickSound();
        GameManager.instance.OpenNextLevel();
    }
}
