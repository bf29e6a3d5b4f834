/// <summary>
/// Plain settings holder with an audio on/off flag, on by default, and a maximum audio volume of
/// 0.7.
/// </summary>
public class GameSettings {
    private bool _isAudioOn = true;
    public float MaxAudioVolume = 0.7f;


    public bool IsAudioOn {
        get
        {
            return _isAudioOn;
        }
        set
        {
            _isAudioOn = value;
        }
    }
}
