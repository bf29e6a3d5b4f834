/*
 * Clicking plays the click sound and asks the GameManager to open the current levels map.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCurrentLevelsMapButton : MonoBehaviour {
    void Start () {
	   GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        print("UI CLICK!!!");
        SoundsManager.instance.PlayClickSound();
        GameManager.instance.OpenCurrentLevelsMap();
    }
}
