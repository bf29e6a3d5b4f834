/*
 * Two xUnit tests load the Start scene through a test host. Host.Scenes maps "Start" to
 * StartScene.Build, and Host.Frame or Host.Run then advance time. The assertions read the shared
 * Log and the singleton instances. LANG selects the expected language, so the Russian test
 * restores English in its finally block.
 */
using System;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartSceneKeepsOneGameManagerPlaysTheVoiceThenTheThemeAndFitsTheBackground()
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Host.Scenes["Start"] = StartScene.Build;
        MadLevel.LoadLevelByName("Start");
        Host.Frame();
        var screen = GameObject.FindObjectOfType<StartScreenManager>();
        Host.Run(3.5f);

        Assert.Equal(SystemLanguage.English, GameManager.instance.Language);
        // Comparing IndexOf positions checks the order: the English voice entry must come before
        // the theme entry.
        Assert.True(Log.IndexOf("sound soundsSource: startVoiceEn") < Log.IndexOf("sound backgroundMusic: mainThemeMusic"));
        Assert.Equal("mainThemeMusic", SoundsManager.instance.backgroundMusic.clip.name);
        Assert.True(SoundsManager.instance.backgroundMusic.isPlaying);
        Assert.Equal(13.155556f / 10.24f * 1.03f, screen.background.transform.localScale.x, 4);
        Assert.True(screen.downloadApkBuildButton == null);

        // Reloading the same scene must leave the first GameManager in place, with no duplicate
        // managers, no replayed voice and uninterrupted music.
        GameManager first = GameManager.instance;
        ClearLog();
        MadLevel.LoadLevelByName("Start");
        Host.Frame();
        Host.Frame();
        Assert.DoesNotContain("startVoice", Log);
        Assert.Single(GameObject.FindObjectsOfType<SoundsManager>());
        Assert.True(SoundsManager.instance.backgroundMusic.isPlaying);
        Assert.Single(GameObject.FindObjectsOfType<GameManager>());
        Assert.Same(first, GameManager.instance);
        Assert.Equal("GameManager", first.name);
    }

    [Fact]
    public void RussianSystemPlaysTheLoadedSoundThenTheRussianVoice()
    {
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        try
        {
            Host.Scenes["Start"] = StartScene.Build;
            MadLevel.LoadLevelByName("Start");
            // The timings are cumulative: loadedSound is logged by 1.02 s, startVoiceRu by 2.12 s
            // and the theme by 2.62 s.
            Host.Run(1.02f);
            Assert.Equal(SystemLanguage.Russian, GameManager.instance.Language);
            Assert.Contains("sound loadedSound: loadedSound", Log);
            Assert.DoesNotContain("startVoiceRu", Log);
            Host.Run(1.1f);
            Assert.Contains("sound soundsSource: startVoiceRu", Log);
            Host.Run(.5f);
            Assert.Contains("sound backgroundMusic: mainThemeMusic", Log);
        }
        finally { Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8"); }
    }
}
