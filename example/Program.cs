// The start: the host's part. Builds the Start scene as its scene file would, loads it through the level manager and runs frames.
using System;
using System.Globalization;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class StartScene
{
    /// <summary>
    /// Returns the object inactive, so callers can add components and set their fields before it
    /// goes live; a non-null parent attaches it under that transform.
    /// </summary>
    public static GameObject Create(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    public static void Build()
    {
        GameObject camera = Create("Main Camera");
        camera.tag = "MainCamera";
        // An orthographic size of 3.7 gives a view 7.4 units tall, which on the default 1280×720
        // screen is about 13.16 units wide.
        camera.AddComponent<Camera>().orthographicSize = 3.7f;

        GameObject sounds = Create("SoundsManager");
        SoundsManager sm = sounds.AddComponent<SoundsManager>();
        sm.loadedSound = Create("loadedSound", sounds.transform).AddComponent<AudioSource>();
        sm.loadedSound.clip = AudioClip.Create("loadedSound", 44100, 1, 44100, false);
        sm.startVoice = Create("startVoice", sounds.transform).AddComponent<AudioSource>();
        sm.backgroundMusic = Create("backgroundMusic", sounds.transform).AddComponent<AudioSource>();
        sm.soundsSource = Create("soundsSource", sounds.transform).AddComponent<AudioSource>();
        // Gives each public AudioClip field of SoundsManager a clip named after the field, asked
        // for as one second of mono audio at 44100 Hz, so none is left null.
        foreach (FieldInfo f in typeof(SoundsManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, AudioClip.Create(f.Name, 44100, 1, 44100, false));
        sm.lowSoundSnapshot = new AudioMixerSnapshot { name = "low" };
        sm.normalSoundSnapshot = new AudioMixerSnapshot { name = "normal" };
        // Passing true includes inactive objects and the root itself, so this switches on the four
        // source children and the SoundsManager object together.
        foreach (Transform t in sounds.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);

        GameObject manager = Create("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        GameObject loading = Create("LoadingScreen", manager.transform);
        gm.loadingScreen = loading.AddComponent<LoadingScreen>();
        GameObject slider = Create("Slider", loading.transform);
        gm.loadingScreen.progressSlider = slider.AddComponent<Slider>();
        slider.SetActive(true);
        gm.soundManager = sm;

        GameObject start = Create("StartScreenManager");
        StartScreenManager ssm = start.AddComponent<StartScreenManager>();
        ssm.background = Create("background", start.transform);
        // A 1024×768 texture at the default 100 pixels per unit makes a sprite 10.24 by 7.68
        // units, a little taller than the 7.4-unit view.
        ssm.background.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1024, 768), new Rect(0, 0, 1024, 768), new Vector2(0.5f, 0.5f));
        ssm.background.SetActive(true);
        ssm.downloadApkBuildButton = Create("downloadButton", start.transform);
        ssm.downloadApkBuildButton.AddComponent<Button>();
        ssm.downloadApkBuildButton.SetActive(true);

        // The roots go active only after every reference between them is set; SoundsManager is
        // already active from the loop above.
        camera.SetActive(true);
        sounds.SetActive(true);
        manager.SetActive(true);
        start.SetActive(true);
    }

    public static int Main(string[] args)
    {
        // The optional first argument is the number of seconds to simulate, parsed with the
        // invariant culture so "2.5" reads the same on any locale; 5 seconds at 0.02 s a frame is
        // about 250 frames.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        Host.Scenes["Start"] = Build;
        // This only queues the Start scene: Build runs at the end of the first Frame, so the
        // scene's Start methods run on the second.
        MadLevel.LoadLevelByName("Start");
        Host.Run(seconds);
        Console.WriteLine("language: " + GameManager.instance.Language);
        return 0;
    }
}
