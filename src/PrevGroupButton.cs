/*
 * Wires the button to play the click sound and then call OpenPrevGroup on the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrevGroupButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Button>().onClick.AddListener(OnClickHandler);
    }

    void OnClickHandler() {
        SoundsManager.instance.PlayClickSound();

        GameManager.instance.OpenPrevGroup();
    }
}
