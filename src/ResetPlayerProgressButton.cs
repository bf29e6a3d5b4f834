/*
 * Resets player progress only when the number typed in the input equals 16. A correct answer also
 * closes the window, and any other answer plays a deny sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetPlayerProgressButton : MonoBehaviour {
    public GameObject panelWindow;
    private Button button;
    public InputField input;

    private int rightAnswerValue = 16;

    void Start () {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Each time the window is shown, the input's placeholder is set to the last active child Text
    /// whose name starts with Placeholder.
    /// </summary>
    void OnEnable()
    {
        var placeholders = input.GetComponentsInChildren<Text>();
        foreach(var ph in placeholders)
        {
            if(ph.gameObject.name.StartsWith("Placeholder") && ph.gameObject.activeSelf)
            {
                input.placeholder = ph;
            }
        }
    }

    void OnClick()
    {
        var num = 0;
        // Empty or non-numeric text leaves num at 0, which counts as a wrong answer.
        try
        {
            num = int.Parse(input.text);
        }
        catch{}
        print(num);

        if (num == rightAnswerValue)
        {
            SoundsManager.instance.PlayClickSound();
            SoundsManager.instance.PlayActionAllowedSound(1f);

            GameManager.instance.ResetPlayerProgress();
            panelWindow.SetActive(false);
        }
        else
        {
            SoundsManager.instance.PlayDenySound(1f);
        }
    }
}
