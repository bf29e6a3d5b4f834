/*
 * Clicking toggles game audio. The listener volume goes to zero or to the configured maximum, the
 * IsAudioOn setting is flipped, and the matching icon is shown and made the button's target
 * graphic.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicOnOffButton : MonoBehaviour {

    [SerializeField]
    private Image musicOffImage;
    [SerializeField]
    private Image musicOnImage;
    private Button button;
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        SetActieveImage();
    }
    private void SetActieveImage()
    {
        // Both images are hidden first, so only the one matching the setting stays visible.
        musicOffImage.enabled = false;
        musicOnImage.enabled = false;

        var img = GameManager.instance.Settings.IsAudioOn ? musicOnImage : musicOffImage;
        img.enabled = true;

        button.targetGraphic = img;
    }
    private void OnClick()
    {
        if (GameManager.instance.Settings.IsAudioOn)
        {
            // The click sound plays before muting and after unmuting, so it is heard in both
            // directions.
            SoundsManager.instance.PlayClickSound();

            AudioListener.volume = 0;
            GameManager.instance.Settings.IsAudioOn = false;
        }
        else
        {
            AudioListener.volume = GameManager.instance.Settings.MaxAudioVolume;
            GameManager.instance.Settings.IsAudioOn = true;

            SoundsManager.instance.PlayClickSound();
        }
        SetActieveImage();

        print("AUDIO LIST:" + GameManager.instance.Settings.IsAudioOn + "/" + AudioListener.volume);
    }

}
