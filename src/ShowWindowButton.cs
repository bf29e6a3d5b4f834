/*
 * Opens the panel on click. If the panel's settings mark it pausable, time is frozen. With audio
 * on, the listener volume is also saved on those settings and replaced by minAudioVolume, for
 * CloseWindowButton to restore later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowWindowButton : MonoBehaviour {
    public GameObject windowPanel;
    private Button button;
    
    private WindowPanelSettings windowSettings;

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        windowSettings = windowPanel.GetComponent<WindowPanelSettings>();
    }

    void OnClick()
    {
        SoundsManager.instance.PlayClickSound();

        windowPanel.SetActive(true);

        if (windowSettings != null)
        {
            if (windowSettings.isPausable)
            {
                Time.timeScale = 0;

                if (GameManager.instance.Settings.IsAudioOn)
                {
                    windowSettings.storedAudioVolume = AudioListener.volume;
                    AudioListener.volume = windowSettings.minAudioVolume;
                }
                        
            }
        }
    }
    public bool IsPausable
    {
        get
        {
            // A panel without a settings component counts as not pausable.
            return windowSettings != null ? windowSettings.isPausable : false;
        }
    }

}
