/*
 * Hides the panel on click. For a pausable panel it also undoes ShowWindowButton: time resumes if
 * it was stopped, and the stored listener volume comes back when audio is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseWindowButton : MonoBehaviour {
    public GameObject panel;
    private WindowPanelSettings panelSettings;
    private Button button;
    
    void Start () {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        // This is null when the panel has no settings component, and OnClick then only hides the
        // panel.
        panelSettings = panel.GetComponent<WindowPanelSettings>();
    }
    void OnClick()
    {
        SoundsManager.instance.PlayClickSound();
        panel.SetActive(false);

        if(panelSettings != null)
        {
            if(panelSettings.isPausable)
            {
                if (Time.timeScale == 0) Time.timeScale = 1.0f;

                if (GameManager.instance.Settings.IsAudioOn)
                    AudioListener.volume = panelSettings.storedAudioVolume;
            }
        }
    }
}
