/*
 * Exercises menu behaviour: scene-loading buttons and GameManager loaders, example level-manager
 * scripts, the music toggle, pausable windows, progress reset, language filtering, the
 * construction level list and group unlocking. Tests start the game or configure MadLevel first,
 * build UI objects with the GameTest helpers, fire buttons by invoking onClick, and advance frames
 * through Host. Go holds the loading sequence every loader shares: the screen is shown at progress
 * 0, and two frames later it is at 0.9 with the new scene active. One frame after that the screen
 * is hidden and MadLevel reports the level. Levels builds a ConstructionLevelsScreen from a
 * template and returns the elements it creates.
 */
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Entry text for a click through the shared sound source; tests count it to learn whether an
    /// action played the click.
    /// </summary>
    const string Click = "sound soundsSource: buttonClick";

    /// <summary>
    /// T shares an object with a Button so Press can fire it. set runs before On, so the fields it
    /// fills are present from the start, and one frame runs before T is returned.
    /// </summary>
    static T Btn<T>(Action<T> set = null) where T : MonoBehaviour
    {
        Button b = Add<Button>("b");
        T t = b.gameObject.AddComponent<T>();
        set?.Invoke(t);
        On(b);
        Host.Frame();
        return t;
    }

    /// <summary>
    /// Invokes the Button's listeners directly, without pointer events.
    /// </summary>
    static void Press(Component c) { c.GetComponent<Button>().onClick.Invoke(); }

    void Go(Action act, string level, bool click)
    {
        LoadingScreen ls = GameManager.instance.loadingScreen;
        // The log is cleared before act, so Count(Click) at the end reflects only this load.
        ClearLog();
        act();
        Assert.True(ls.gameObject.activeSelf);
        Assert.Equal(0f, ls.progressSlider.value);
        Host.Frame();
        Host.Frame();
        Assert.Equal(0.9f, ls.progressSlider.value);
        Assert.True(ls.gameObject.activeSelf);
        Assert.Equal(level, SceneManager.GetActiveScene().name);
        Host.Frame();
        Assert.False(ls.gameObject.activeSelf);
        Assert.Equal(level, MadLevel.currentLevelName);
        // click says whether act must play exactly one click; the GameManager loaders play none.
        Assert.Equal(click ? 1 : 0, Count(Click));
    }

    [Fact]
    public void LoadersShowTheLoadingScreenUntilTheSceneIsThereAndButtonsClickFirst()
    {
        StartGame();
        Load("Construction_3");
        GameManager gm = GameManager.instance;
        Go(() => Press(Btn<NextLevelButton>()), "Construction_4", true);
        // Each Go starts where the previous one ended, so ReloadButton reloads Construction_4, the
        // scene NextLevelButton reached from Construction_3.
        Go(() => Press(Btn<ReloadButton>()), "Construction_4", true);
        Go(() => Press(Btn<PrevGroupButton>()), "Construction_StartHistory", true);
        Go(() => Press(Btn<OpenCurrentLevelsMapButton>()), "LevelsList", true);
        Go(() => Press(Btn<LoadLevelButton>(b => b.levelName = "Construction_2")), "Construction_2", true);
        MadLevelIcon icon = Add<MadLevelIcon>("icon");
        // The icon gets its level entry in code, so the proxy loads Construction_5 by that name.
        icon.level = new MadLevelEntry { name = "Construction_5" };
        Go(() => Add<LevelsLoaderProxy>("proxy").LoadLevelAndClickSoundProxy(icon), "Construction_5", true);
        Go(gm.OpenWorldsMap, "WorldsMap", false);
        Go(gm.OpenConstructionWorld, "ConstructionWorld", false);
        Go(() => gm.LoadLevelByName("Construction_9"), "Construction_9", false);
        Go(gm.OpenStartScene, "Start", false);
    }

    [Fact]
    public void ExampleScriptsLoadGroupsTheArgumentsLevelAndLevelSelectAndDrawLoseUnderTheObject()
    {
        MadLevel.Configure("G,Other,Default,Construction_7");
        StartGame();
        // LoadGroups moves to Group Select Screen one frame later.
        Add<BackToGroupsScript>("back").LoadGroups();
        Host.Frame();
        Assert.Equal("Group Select Screen", SceneManager.GetActiveScene().name);
        // The callback adds a GroupLoader to the G scene; a frame later the active scene is
        // Construction_7.
        Load("G", () => On(Add<GroupLoader>("loader")));
        Host.Frame();
        Assert.Equal("Construction_7", SceneManager.GetActiveScene().name);

        // A camera tagged MainCamera is added first. With the Lose object at (0, 2, 0), the label
        // is drawn at x 590, y 316, 100 by 50.
        On(Add<Camera>("cam", null, "MainCamera"));
        LoseScript lose = Add<LoseScript>("lose");
        lose.transform.position = new Vector3(0, 2, 0);
        On(lose);
        Host.Frame();
        Assert.Equal(1, Count("GUI label (x:590.00, y:316.00, width:100.00, height:50.00): Lose"));
        lose.SendMessage("OnMouseDown");
        Host.Frame();
        Assert.Equal("Level Select", MadLevel.currentLevelName);
        Assert.Equal("Level Select", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicButtonMutesAndUnmutesWithTheClickHeardAndShowsOneImage()
    {
        StartGame();
        Image off = Add<Image>("off"), on = Add<Image>("on");
        // The two images are private-style fields set by name through Set.
        MusicOnOffButton m = Btn<MusicOnOffButton>(b => { Set(b, "musicOffImage", off); Set(b, "musicOnImage", on); });
        Button btn = m.GetComponent<Button>();
        GameSettings s = GameManager.instance.Settings;
        Assert.True(on.enabled && !off.enabled);
        ClearLog();
        Press(m);
        // Muting drops AudioListener.volume to 0, clears IsAudioOn and swaps the shown image and
        // the button's targetGraphic to off.
        Assert.Equal(1, Count(Click));
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(s.IsAudioOn);
        Assert.True(off.enabled && !on.enabled);
        Assert.Same(off, btn.targetGraphic);
        Press(m);
        // The click is counted on both presses, and unmuting sets the volume to 0.7.
        Assert.Equal(2, Count(Click));
        Assert.Equal(0.7f, AudioListener.volume);
        Assert.True(s.IsAudioOn);
        Assert.True(on.enabled && !off.enabled);
        Assert.Same(on, btn.targetGraphic);
    }

    [Fact]
    public void PausableWindowFreezesTimeAndLowersTheVolumeWhileOpen()
    {
        StartGame();
        GameObject panel = Make("panel"), plain = Make("plain");
        WindowPanelSettings ws = panel.AddComponent<WindowPanelSettings>();
        ws.isPausable = true;
        AudioListener.volume = 0.7f;
        ShowWindowButton show = Btn<ShowWindowButton>(b => b.windowPanel = panel);
        CloseWindowButton close = Btn<CloseWindowButton>(b => b.panel = panel);
        Press(show);
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Opening a pausable window stops time and lowers the volume from 0.7 to 0.1; closing
        // restores both.
        Assert.Equal(0.1f, AudioListener.volume);
        Host.Frame();
        Press(close);
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.7f, AudioListener.volume);

        GameManager.instance.Settings.IsAudioOn = false;
        AudioListener.volume = 0;
        Press(show);
        Assert.Equal(0f, Time.timeScale);
        Press(close);
        Assert.Equal(1f, Time.timeScale);
        // With IsAudioOn false, the window still pauses time, but closing leaves the volume at 0
        // instead of restoring 0.7.
        Assert.Equal(0f, AudioListener.volume);

        ws.isPausable = false;
        Press(show);
        Assert.Equal(1f, Time.timeScale);
        Press(close);
        // A panel with no WindowPanelSettings opens and closes without touching timeScale, like
        // one whose isPausable is false.
        Press(Btn<ShowWindowButton>(b => b.windowPanel = plain));
        Assert.True(plain.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Press(Btn<CloseWindowButton>(b => b.panel = plain));
        Assert.False(plain.activeSelf);
    }

    [Fact]
    public void ResetProgressOnlyWithSixteenTyped()
    {
        StartGame();
        MadLevelProfile.SetCompleted("Construction_1", true);
        MadLevelProfile.SetLevelBoolean("Construction_2", "star_1", true);
        GameObject win = Make("window");
        InputField input = Add<InputField>("input", win.transform);
        Text en = Add<Text>("Placeholder (EN)", input.transform);
        Text ru = Add<Text>("Placeholder (RU)", input.transform);
        Text txt = Add<Text>("Text", input.transform);
        ResetPlayerProgressButton r = Add<ResetPlayerProgressButton>("reset", win.transform);
        r.gameObject.AddComponent<Button>();
        r.panelWindow = win;
        r.input = input;
        On(en, txt, input, r);
        On(win);
        Host.Frame();
        // After the first frame the input's placeholder is the EN text; the RU text was never
        // passed to On.
        Assert.Same(en, input.placeholder);
        ClearLog();
        // 15, letters and empty text are each refused with the deny sound and no click, and the
        // window and saved progress stay as they were.
        foreach (string t in new[] { "15", "ab", "" })
        {
            input.text = t;
            Press(r);
        }
        Assert.Equal(3, Count("sound soundsSource: denySound"));
        Assert.Equal(0, Count(Click));
        Assert.True(win.activeSelf);
        Assert.True(MadLevelProfile.IsCompleted("Construction_1"));
        Assert.True(MadLevelProfile.GetLevelBoolean("Construction_2", "star_1"));
        input.text = "16";
        // Only 16 is accepted; it plays the click and actionAllowedSound, closes the window and
        // clears the level's completion and star flag.
        Press(r);
        Assert.Equal(1, Count(Click));
        Assert.Equal(1, Count("sound soundsSource: actionAllowedSound"));
        Assert.False(win.activeSelf);
        Assert.False(MadLevelProfile.IsCompleted("Construction_1"));
        Assert.False(MadLevelProfile.GetLevelBoolean("Construction_2", "star_1"));
    }

    [Fact]
    public void VideoPlaylistOpensItsAddress()
    {
        StartGame();
        GameManager.instance.OpenYoutubeUrl();
        // Opening the playlist is checked through one open-url entry with its address.
        Assert.Equal(1, Count("open url: http://www.youtube.com/playlist?list=PLAYLIST_ID"));
    }

    LevelListElement[] Levels()
    {
        // Each call builds a new screen, so a second call sees progress set after the first.
        ConstructionLevelsScreen s = Add<ConstructionLevelsScreen>("screen");
        s.canvasGrid = Add<Canvas>("grid");
        s.canvasGrid.gameObject.AddComponent<GridLayoutGroup>();
        LevelListElement e = s.levelElementTemplate = Add<LevelListElement>("element", s.transform);
        e.disabledImage = Make("disabled", e.transform);
        e.activeImage = Make("active", e.transform);
        e.completedImage = Make("completed", e.transform);
        e.button = Add<LoadLevelButton>("button", e.transform);
        e.button.gameObject.AddComponent<Button>();
        e.startsPanel = Make("stars", e.transform);
        foreach (int i in new[] { 1, 2, 3 })
            On(Make("star_" + i, e.startsPanel.transform), Make("star_" + i + "_a", e.startsPanel.transform));
        e.numberText = Add<Text>("number", e.transform);
        On(e.button, e.numberText);
        On(e.startsPanel);
        On(s.canvasGrid, s);
        // Two frames let the screen fill the grid from the template. The template sits under the
        // screen, not the grid, so it is not among the returned elements.
        Host.Frame();
        Host.Frame();
        return s.canvasGrid.GetComponentsInChildren<LevelListElement>();
    }

    /// <summary>
    /// An element counts as locked when its disabled image shows and its load button is hidden.
    /// </summary>
    static bool Locked(LevelListElement e) { return e.disabledImage.activeSelf && !e.button.gameObject.activeSelf; }
    /// <summary>
    /// Looks a star child up by name under the element's stars panel.
    /// </summary>
    static bool Shown(LevelListElement e, string child) { return e.startsPanel.transform.FindChild(child).gameObject.activeSelf; }

    [Fact]
    public void ConstructionScreenListsTheGroupWithLocksStarsAndLoadingButtons()
    {
        StartGame();
        LevelListElement[] es = Levels();
        // With no progress there are 18 elements, numbered 1 to 18 in grid order. Only the first
        // is open, and it loads Construction_StartHistory instead of Construction_1.
        Assert.Equal(Enumerable.Range(1, 18).Select(i => "" + i), es.Select(x => x.numberText.text));
        Assert.True(es[0].activeImage.activeSelf && !Locked(es[0]));
        Assert.Equal("Construction_StartHistory", es[0].button.levelName);
        Assert.All(es.Skip(1), x => Assert.True(Locked(x)));
        Assert.Equal(30, Screen.sleepTimeout);

        MadLevelProfile.SetCompleted("Construction_1", true);
        MadLevelProfile.SetCompleted("Construction_2", true);
        MadLevelProfile.SetLevelBoolean("Construction_2", "star_2", true);
        es = Levels();
        Assert.True(es[0].completedImage.activeSelf && es[1].completedImage.activeSelf);
        Assert.True(es[2].activeImage.activeSelf && !Locked(es[2]));
        Assert.All(es.Skip(3), x => Assert.True(Locked(x)));
        // A set star_k flag shows star_k_a and hides star_k, while unset flags do the reverse, as
        // stars 1 and 3 of level 2 show.
        Assert.False(Shown(es[1], "star_2") || Shown(es[1], "star_1_a") || Shown(es[1], "star_3_a"));
        Assert.True(Shown(es[1], "star_2_a") && Shown(es[1], "star_1") && Shown(es[1], "star_3"));
        Assert.Same(es[2].transform, es[2].button.transform.parent);
        // es[2], the first level not completed, is open. Its button loads Construction_3, and
        // Press plays the click before the scene loads within 0.06 s.
        Assert.Equal("Construction_3", es[2].button.levelName);
        ClearLog();
        Press(es[2].button);
        Host.Run(0.06f);
        Assert.Equal(1, Count(Click));
        Assert.Equal("Construction_3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LanguageObjectsShowOnlyForTheirLanguage()
    {
        StartGame();
        // ru starts active, while en and hint start inactive. hint sits under parent p to cover
        // nested objects, and plain carries no language tag.
        GameObject ru = Make("Title (Lang:RU)"), en = Make("Title (Lang:EN)"), plain = Make("Title");
        GameObject hint = Make("Hint (Lang:EN)", Make("p").transform);
        On(ru, plain);
        foreach (SystemLanguage l in new[] { SystemLanguage.English, SystemLanguage.Russian })
        {
            // _lang is set by name, and a new I18n_GameObjects is added for each language so the
            // filter runs again.
            Set(GameManager.instance, "_lang", l);
            On(Add<I18n_GameObjects>("i18n"));
            Host.Frame();
            bool r = l == SystemLanguage.Russian;
            Assert.Equal(r, ru.activeSelf);
            Assert.Equal(!r, en.activeSelf);
            Assert.Equal(!r, hint.activeSelf);
            Assert.True(plain.activeSelf);
        }
    }

    [Fact]
    public void GroupUnlockerStarsLabelAndInstructionReadTheProgress()
    {
        // Levels a and b are listed with G1, and c and d with G2; a, b and c get all three stars,
        // d gets stars 1 and 3.
        MadLevel.Configure("Menu,Other,Default\nG1,Level,Default\nG2,Level,Default\nG3,Level,Default\na,Level,G1\nb,Level,G1\nc,Level,G2\nd,Level,G2");
        StartGame();
        foreach (string l in new[] { "a", "b", "c" })
            for (int i = 1; i <= 3; i++) MadLevelProfile.SetLevelBoolean(l, "star_" + i, true);
        MadLevelProfile.SetLevelBoolean("d", "star_1", true);
        MadLevelProfile.SetLevelBoolean("d", "star_3", true);
        int loads = 0;
        // The callback runs on each Menu load and counts two loads within 0.06 s. At that point G2
        // is unlocked and G3 stays locked.
        Load("Menu", () => { loads++; On(Add<GroupUnlocker>("unlocker")); });
        Host.Run(0.06f);
        Assert.Equal(2, loads);
        Assert.False(MadLevelProfile.IsLocked("G2"));
        Assert.True(MadLevelProfile.IsLocked("G3"));

        MadLevelIcon icon = Add<MadLevelIcon>("icon");
        icon.level = new MadLevelEntry { name = "d" };
        StarsLabel label = Add<StarsLabel>("label", Make("row", icon.transform).transform);
        MadText text = label.gameObject.AddComponent<MadText>();
        Instruction ins = Add<Instruction>("ins");
        ins.text = "Tap the car";
        On(label.transform.parent.gameObject, label.gameObject);
        On(icon, ins);
        ClearLog();
        Host.Frame();
        // The label sits under a row child of an icon for level d; with star_1 and star_3 set it
        // reads Stars: 2/3.
        Assert.Equal("Stars: 2/3", text.text);
        Assert.Equal(1, Count("GUI box: Tap the car"));
    }
}
