/*
 * Sets up and drives Unity scenes for the level tests without a scene file, and captures console
 * output so tests can count the lines the game writes. Each test's constructor resets Host, wipes
 * PlayerPrefs, loads the level configuration from the LevelsConfig text asset and redirects
 * Console into a private StringWriter. Dispose restores the console and the culture. The Make, Add
 * and Audio helpers create objects through StartScene.Create, and On activates them afterwards.
 * StartGame and Load register a scene builder in Host.Scenes under the scene's name, load that
 * name through MadLevel and then advance Host time. Test parallelization is off because every test
 * shares static state: Host, Console, PlayerPrefs, Screen and Time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Builds objects as a scene file would (inactive, fields set, then activated) and records the console.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Receives everything written to Console during a test. Log, Count and ClearLog all read or
    /// reset this one buffer.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Captured when the test object is constructed, so Dispose can restore it even though the
    /// constructor replaces Console.Out.
    /// </summary>
    readonly TextWriter stdout = Console.Out;
    /// <summary>
    /// Restored in Dispose, so any change a test makes to CurrentCulture does not reach the next
    /// test.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        MadLevel.Configure(Resources.Load<TextAsset>("LevelsConfig").text);
        // Redirection comes last, so output from the reset and the configuration still goes to the
        // previous console and is not counted.
        Console.SetOut(log);
    }

    public void Dispose() { Console.SetOut(stdout); CultureInfo.CurrentCulture = culture; }

    protected string Log { get { return log.ToString(); } }
    /// <summary>
    /// A line matches only when it equals the text exactly after trailing whitespace is trimmed.
    /// For example "sound blip: blip\r" counts for "sound blip: blip", but "xsound blip: blip" does
    /// not.
    /// </summary>
    protected int Count(string text) { return Log.Split('\n').Count(l => l.TrimEnd() == text); }
    /// <summary>
    /// Empties the buffer without replacing the writer, so Console stays redirected into it.
    /// </summary>
    protected void ClearLog() { log.GetStringBuilder().Clear(); }

    protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = StartScene.Create(name, parent);
        go.tag = tag;
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
    {
        return Make(name, parent, tag).AddComponent<T>();
    }

    protected static AudioSource Audio(string name, Transform parent = null)
    {
        AudioSource s = Add<AudioSource>(name, parent);
        // One second of silent mono audio: 44100 samples at 44100 Hz. The clip takes the object's
        // name, which matches log lines the tests count such as "sound blip: blip".
        s.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return s;
    }

    protected static void On(params Component[] cs) { foreach (Component c in cs) c.gameObject.SetActive(true); }
    protected static void On(params GameObject[] gos) { foreach (GameObject go in gos) go.SetActive(true); }

    /// Sets a field as the scene file would, private [SerializeField] ones included.
    protected static void Set(object target, string field, object value)
    {
        // GetField looks only at the runtime type, including its non-public fields. If the name is
        // not found it returns null, and SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// SendMessage calls the handler by name on every component of the receiver's object. The
    /// argument is the Collider2D found on the other component's own GameObject, such as the
    /// Player's BoxCollider2D or the one on CarBody.
    /// </summary>
    protected static void Enter(Component receiver, Component other) { receiver.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }
    protected static void Exit(Component receiver, Component other) { receiver.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>()); }

    /// The Start scene, run until its music plays: SoundsManager and GameManager as it leaves them.
    protected static void StartGame()
    {
        Host.Scenes["Start"] = StartScene.Build;
        MadLevel.LoadLevelByName("Start");
        Host.Run(3.5f);
    }

    protected static void Load(string level, Action build = null)
    {
        // Without a builder the level loads an empty scene of its own.
        Host.Scenes[level] = build ?? (() => { });
        MadLevel.LoadLevelByName(level);
        Host.Frame();
    }

    /// A level scene: LevelManager with its screens, the Main Camera and the Player car, after the Start scene.
    protected static Level OpenLevel(string name = "Construction_3")
    {
        StartGame();
        var lv = new Level();
        // The closure fills lv's fields only when Host builds the scene during the load, so lv is
        // complete once Load returns.
        Load(name, () => lv.Build());
        return lv;
    }

    protected class Level
    {
        public LevelManager manager;
        public Camera camera;
        public Player player;
        public GameObject ui, fail, glow, front;
        public StarCounterManager counter;
        public Animator body, person;

        /// <summary>
        /// Activates the two images, but not the star's own object; the caller activates it with
        /// On.
        /// </summary>
        StarPanelItem Star(string name, Transform parent)
        {
            StarPanelItem s = Add<StarPanelItem>(name, parent);
            s.gameObject.AddComponent<Animator>();
            s.activeImage = Make("active", s.transform);
            s.passiveImage = Make("passive", s.transform);
            On(s.activeImage, s.passiveImage);
            return s;
        }

        public void Build()
        {
            camera = Add<Camera>("Main Camera", null, "MainCamera");
            manager = Add<LevelManager>("LevelManager");
            manager.completeScreen = Add<CompleteScreen>("CompleteScreen", manager.transform);
            manager.completeScreen.nextButton = Add<Button>("next", manager.completeScreen.transform);
            manager.completeScreen.drawStarSound = Audio("drawStar", manager.completeScreen.transform);
            manager.completeStarsItems = new[] { 1, 2, 3 }.Select(i => Star("completeStar" + i, manager.completeScreen.transform)).ToArray();
            // DesperateScreen and CompleteScreen are never activated here, so both start with
            // activeSelf false. Tests use this to detect failure or completion.
            fail = manager.desperateSituationScreen = Make("DesperateScreen", manager.transform);
            ui = manager.uiElementsPanel = Make("UI", manager.transform);
            counter = manager.starCounterManager = Add<StarCounterManager>("StarCounter", ui.transform);
            counter.starsPanel = new[] { 1, 2, 3 }.Select(i => Star("panelStar" + i, counter.transform)).ToArray();
            counter.blipSound = Audio("blip", counter.transform);
            // Children are switched on first, but they become active in the hierarchy only at the
            // last line, when LevelManager's root is switched on.
            On(manager.completeScreen.drawStarSound, counter.blipSound);
            On(manager.completeStarsItems);
            On(counter.starsPanel);
            On(ui, counter.gameObject);

            GameObject car = Make("Player", null, Player.PLAYER_TAG);
            car.AddComponent<BoxCollider2D>();
            car.AddComponent<Rigidbody2D>();
            player = car.AddComponent<Player>();
            player.backWheel = car.AddComponent<WheelJoint2D>();
            player.frontWheel = car.AddComponent<WheelJoint2D>();
            player.backWheel.connectedBody = Add<Rigidbody2D>("backWheel", car.transform);
            player.frontWheel.connectedBody = Add<Rigidbody2D>("frontWheel", car.transform);
            // The two anchors have opposite x values, so the reverse test can check that they
            // swap.
            player.backWheel.anchor = new Vector2(-1, 0);
            player.frontWheel.anchor = new Vector2(1, 0);
            player.CarBody = Make("CarBody", car.transform, Player.CAR_BODY_TAG);
            body = player.CarBody.AddComponent<Animator>();
            player.CarBody.AddComponent<BoxCollider2D>();
            front = Make("CarBodyFront", car.transform, Player.CAR_BODY_FRONT_TAG);
            front.AddComponent<BoxCollider2D>();
            // The glow is left inactive; a tap is expected to light it.
            glow = player.CarBodyGlow = Make("glow", car.transform);
            player.smoke = Add<ParticleSystem>("smoke", car.transform);
            player.motorSound = Audio("motorSound", car.transform);
            player.voice = Audio("voice", car.transform);
            person = Add<Animator>("person", car.transform);
            // personAnimator is a non-public field, so it is set through reflection.
            Set(player, "personAnimator", person);
            On(player.backWheel.connectedBody, player.frontWheel.connectedBody, player.smoke, player.motorSound, player.voice, person);
            On(player.CarBody, front);

            // The three roots are activated last and together, so each root's whole hierarchy goes
            // live at that point.
            On(camera.gameObject, manager.gameObject, car);
        }
    }
}
