/*
 * Global audio hub used through the static instance. The first instance survives scene loads, and
 * any later copy destroys itself. Sound effects are one-shots on soundsSource with an optional
 * volume scale, while backgroundMusic switches between theme clips. When the clip changes, the
 * mixer snaps to the low snapshot and waits a frame, then playback resumes and the normal snapshot
 * fades in over one second. StartSounds plays a start voice chosen by language and then chains
 * into the main theme.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class SoundsManager : MonoBehaviour {
    public AudioSource loadedSound;
    public AudioSource startVoice;

    public AudioSource backgroundMusic;
    public AudioSource soundsSource;

    /// <summary>
    /// Clips set in the inspector; each Play method below plays one of them through soundsSource.
    /// </summary>
    public AudioClip startVoiceEn, startVoiceRu, buttonClick, ringBallSound, buttonClickUp, playerClickSound, 
            woodBumpingSound, wallBumpingSound, jumpSound, failSound, fallSound,
            denySound, dropHitSound, pipeOutSound, hornSound, rollTickSound, actionAllowedSound, levelCompleteTadamAudio;

    public AudioClip mainThemeMusic;
    public AudioClip mainLevelsThemeMusic;
    public AudioClip historyThemeMusic;
    public AudioClip historyEndThemeMusic;

    public AudioMixerSnapshot lowSoundSnapshot;
    public AudioMixerSnapshot normalSoundSnapshot;

    public static SoundsManager instance = null;
    public float backgroundMusicVolume = 0.7f;

    void Start() {
    }

    void Awake()
	{
        if (instance == null)
        {
            print(">>>>>>> AWAKE INS!!!!!");
            instance = this;
            // Keeps this object alive across scene loads, so music continues between levels.
            DontDestroyOnLoad(this.gameObject);
        } else
        {
            print(">>>>>>> AWAKE DEL!!!!!");
            // A manager arriving with a newly loaded scene is removed, so only the first one
            // stays.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. For Russian it plays the loaded sound, waits 1 s, speaks,
    /// then waits 1.5 s. Other languages speak and wait 3 s. Either way the theme starts 2.5 or 3
    /// seconds after the call.
    /// </summary>
    public IEnumerator StartSounds()
    {
        if (GameManager.instance.Language == SystemLanguage.Russian)
        {
            loadedSound.mute = false;
            loadedSound.Play();
            yield return new WaitForSeconds(1.0f);
            soundsSource.PlayOneShot(startVoiceRu, 0.70f);
            yield return new WaitForSeconds(1.5f);
        } 
        else
        {
            soundsSource.PlayOneShot(startVoiceEn, 0.70f);
            yield return new WaitForSeconds(3.0f);
        }
        StartCoroutine(PlayMainThemeBackgroundMusic());
    }

    public IEnumerator PlayMainThemeBackgroundMusic()
    {
        backgroundMusic.mute = false;
        // If the main theme is already the clip, it is left playing and only the snapshot fade
        // below runs.
        if (backgroundMusic.clip != mainThemeMusic)
        {
            backgroundMusic.clip = mainThemeMusic;
            // Drops instantly to the low snapshot and yields one frame before playing, so the new
            // track starts quiet and rises with the one-second transition.
            lowSoundSnapshot.TransitionTo(0f);
            yield return null;
        }

        if (!backgroundMusic.isPlaying)
        {
            backgroundMusic.Play();
        }

        // Runs on every call, even when nothing else changed.
        normalSoundSnapshot.TransitionTo(1f);
    }
    
    public IEnumerator PlayLevelBackgroundMusic(string levelName)
    {
        // The two history scene names get their own tracks; every other level name gets the shared
        // levels theme.
        AudioClip lmClip = mainLevelsThemeMusic;
        if (levelName == "Construction_StartHistory")
        {
            lmClip = historyThemeMusic;
        }
        if (levelName == "Construction_EndHistory")
        {
            lmClip = historyEndThemeMusic;
        }

        if (backgroundMusic.clip != lmClip)
        {
            backgroundMusic.clip = lmClip;
            lowSoundSnapshot.TransitionTo(0f);
            yield return null;
        }
        
        if (backgroundMusic.mute)
        {
            backgroundMusic.mute = false;
        }

        if (!backgroundMusic.isPlaying)
        {
            backgroundMusic.Play();
        }

        normalSoundSnapshot.TransitionTo(1f);
    }

	public void PlayClickSound()
	{
		print ("===PLAYSOUND");
		// The source comes from the static instance while the clip comes from this object's field;
		// for the one surviving manager these are the same object.
		instance.soundsSource.PlayOneShot (buttonClick);

	}

    public void PlayClickUpSound()
    {
        instance.soundsSource.PlayOneShot(buttonClickUp);
    }

    public void PlayWoodBumpingSound(float volumeScale = 1.0f)
	{
		instance.soundsSource.PlayOneShot (woodBumpingSound, volumeScale);
	}

    public void PlayWallBumpingSound(float vol = 1.0f)
    {
        instance.soundsSource.PlayOneShot(wallBumpingSound, vol);

    }

    public void PlayDesperateSituationSound()
    {
        // A desperate situation reuses the fail clip.
        instance.PlayFailSound();
    }

	public void PlayJumpSound()
	{
		instance.soundsSource.PlayOneShot (jumpSound);
	}

	public void PlayFailSound()
	{
		instance.soundsSource.PlayOneShot (failSound);
	}

	public void PlayRingBellSound()
	{
		print ("===Ring bell sound");
		instance.soundsSource.PlayOneShot (ringBallSound);
        
	}

	public void PlayFallSound(float vol = 0.7f)
	{
		instance.soundsSource.PlayOneShot (fallSound, vol);
	}

    public void PlayUnlockSound(float vol = 1.0f)
    {
        // Unlock reuses fallSound, at full volume by default instead of PlayFallSound's 0.7.
        instance.soundsSource.PlayOneShot(fallSound, vol);
    }

    public void PlayDropHitSound(float vol = 1.0f)
	{
		instance.soundsSource.PlayOneShot (dropHitSound, vol);
	}

	public void PlayPipeOutSound(float vol = 1.0f)
	{
		instance.soundsSource.PlayOneShot (pipeOutSound, vol);
	}

	public void PlayDenySound(float vol = 1.0f)
	{
		instance.soundsSource.PlayOneShot (denySound, vol);
	}

	public void PlayPlayerClickSound(float vol = 1.0f)
	{
		instance.soundsSource.PlayOneShot (playerClickSound, vol);
	}

	public void PlayHornSound(float vol = 1.0f)
	{
		instance.soundsSource.PlayOneShot (hornSound, vol);
	}

    public void PlayRollTickSound(float vol = 1.0f)
    {
        instance.soundsSource.PlayOneShot(rollTickSound, vol);
    }

    public void PlayActionAllowedSound(float vol = 1.0f)
    {
        instance.soundsSource.PlayOneShot(actionAllowedSound, vol);
    }

    public void PlayLevelCompleteTadamSound(float vol = 1.0f)
    {
        instance.soundsSource.PlayOneShot(levelCompleteTadamAudio, vol);
    }
}
