/*
 * xUnit tests of level behaviour, built on the GameTest helpers. Each test opens a scene and wires
 * extra objects through the same helpers. It feeds taps, triggers and collisions by SendMessage
 * and advances time with Host.Run or Host.Frame. It then checks object state, MadLevelProfile
 * progress and console lines counted with Count. Timing is usually checked by a pair of runs on
 * either side of an expected moment, such as 1.9 s then 0.2 s more around a 2-second delay.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Same one-second clip as GameTest.Audio, for fields set through reflection rather than on an
    /// AudioSource.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// A fail must show all four signs together: exactly one failSound line, DesperateScreen shown,
    /// UI panel hidden, and isLevelCompleted set. With failed false, all four must be absent.
    /// </summary>
    void AssertFailed(Level lv, bool failed)
    {
        Assert.Equal(failed ? 1 : 0, Count("sound soundsSource: failSound"));
        Assert.Equal(failed, lv.fail.activeSelf);
        Assert.Equal(!failed, lv.ui.activeSelf);
        Assert.Equal(failed, lv.manager.isLevelCompleted);
    }

    /// <summary>
    /// Each case sets the screen size, whether LevelSettings is added with IPadCameraSize 5, and
    /// the expected music and camera size. At 1024x768 the size is 5 with settings and 4.4 without.
    /// Construction_5 at 1500x1000 without settings and Construction_7 at 1280x720 with settings
    /// both expect 3.7.
    /// </summary>
    [Theory]
    [InlineData("Construction_3", 1024, 768, false, "mainLevelsThemeMusic", 4.4f)]
    [InlineData("Construction_StartHistory", 1024, 768, true, "historyThemeMusic", 5f)]
    [InlineData("Construction_EndHistory", 1500, 1000, true, "historyEndThemeMusic", 4.06f)]
    [InlineData("Construction_5", 1500, 1000, false, "mainLevelsThemeMusic", 3.7f)]
    [InlineData("Construction_7", 1280, 720, true, "mainLevelsThemeMusic", 3.7f)]
    public void LevelStartResetsTimePlaysItsMusicKeepsTheScreenOnAndFitsTheCamera(string level, int w, int h, bool settings, string music, float size)
    {
        Screen.width = w;
        Screen.height = h;
        StartGame();
        // Time is paused before the level loads, so the check that timeScale is 1 proves the level
        // start resumes it.
        Time.timeScale = 0;
        var lv = new Level();
        Load(level, () =>
        {
            lv.Build();
            if (settings) (lv.manager.levelSettings = Add<LevelSettings>("LS")).IPadCameraSize = 5;
        });
        Host.Frame();
        Host.Frame();

        // Two more frames run after Load's frame before these checks.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(music, SoundsManager.instance.backgroundMusic.clip.name);
        Assert.Equal(1, Count("sound backgroundMusic: " + music));
        Assert.True(SoundsManager.instance.backgroundMusic.isPlaying);
        // -1 is SleepTimeout.NeverSleep.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.Equal(size, lv.camera.orthographicSize, 4);
    }

    /// <summary>
    /// Only Construction_3 expects a next button at the end; Construction_18 expects none.
    /// </summary>
    [Theory]
    [InlineData("Construction_3", true)]
    [InlineData("Construction_18", false)]
    public void ExitStopsTheCarAndCompletesTheLevelOnceWithItsStars(string level, bool next)
    {
        var lv = OpenLevel(level);
        var exit = Add<ExitLevel>("Exit");
        exit.gameObject.AddComponent<AudioSource>();
        var lift = Add<Lift>("Lift");
        lift.isSelfMoving = true;
        // With no delay the lift starts on its own, so it is moving before the car reaches the
        // exit.
        lift.selfMovingDelay = 0;
        On(exit, lift);
        Host.Run(0.5f);
        lv.player.SendMessage("OnMouseUp");
        // Set directly rather than by pickups, so completion must record star_2 but not star_3.
        lv.counter.starsCountValue = 2;
        Assert.True(lift.isMoving);

        Enter(exit, lv.player);
        Host.Frame();
        Assert.Equal(0, lv.player.backWheel.motor.motorSpeed);
        Assert.True(lv.manager.completeScreen.gameObject.activeSelf);
        Assert.False(lv.ui.activeSelf);
        Assert.True(MadLevelProfile.GetLevelBoolean(level, "star_2"));
        Assert.False(MadLevelProfile.GetLevelBoolean(level, "star_3"));
        Assert.True(MadLevelProfile.IsCompleted(level));
        Assert.False(lift.isMoving);
        // The complete screen draws the stars one at a time: the first by 1 s, the second by 1.7
        // s, and the next button stays hidden until then.
        Host.Run(1f);
        Assert.True(lv.manager.completeStarsItems[0].isActive);
        Assert.False(lv.manager.completeStarsItems[1].isActive);
        Host.Run(0.7f);
        Assert.True(lv.manager.completeStarsItems[1].activeImage.activeSelf);
        Assert.False(lv.manager.completeScreen.nextButton.gameObject.activeSelf);

        // A second exit trigger must not complete the level again. The totals stay at two drawStar
        // sounds, one per star, and a single snapshot line.
        Enter(exit, lv.player);
        Host.Run(2f);
        Assert.Equal(next, lv.manager.completeScreen.nextButton.gameObject.activeSelf);
        Assert.Equal(2, Count("sound drawStar: drawStar"));
        Assert.Equal(1, Count("snapshot low in 2 s"));
        Assert.False(lv.manager.completeStarsItems[2].isActive);
    }

    [Fact]
    public void HistoryFinishFreezesTheCarPlaysItsShowThenCompletes()
    {
        var lv = OpenLevel("Construction_18");
        var big = Add<Animator>("big");
        var d = Add<PlayerUpOnDetector>("Finish");
        var h = d.gameObject.AddComponent<ConstructionHistoryCompleteAnimations>();
        Set(h, "_bigCarAnimator", big);
        Set(h, "_hornSounds", Clip("horn"));
        Set(h, "_yehooVoiceSound", Clip("yehoo"));
        On(big, d);
        Host.Frame();
        lv.player.SendMessage("OnMouseUp");

        // The repeated trigger must not restart the show; only one horn is logged.
        Enter(d, lv.player.CarBody.transform);
        Enter(d, lv.player.CarBody.transform);
        Assert.False(lv.player.IsMoving);
        Assert.True(lv.player.PlayerIsFrozen);
        // The expected timeline runs as follows. By 2.05 s the car body blinks and the horn
        // sounds. By 6.65 s the big car blinks, the voice plays and the person turns, but the
        // level is not yet complete. By 6.75 s the level is complete.
        Host.Run(2.05f);
        Assert.True(lv.body.GetCurrentAnimatorStateInfo(0).IsName("ligts_blink_2times"));
        Assert.Equal(1, Count("sound soundsSource: horn"));
        Host.Run(4.6f);
        Assert.True(big.GetCurrentAnimatorStateInfo(0).IsName("blink_lights"));
        Assert.Contains("sound soundsSource: yehoo", Log);
        Assert.True(lv.person.GetCurrentAnimatorStateInfo(0).IsName("HeadTurnsTo"));
        Assert.False(lv.manager.isLevelCompleted);
        Host.Run(0.1f);
        Assert.True(lv.manager.isLevelCompleted);
        Assert.True(MadLevelProfile.IsCompleted("Construction_18"));
    }

    [Fact]
    public void OutOfScreenFailsTheLevelOnceTwoSecondsLaterAndTapsAreIgnored()
    {
        var lv = OpenLevel();
        var o = Add<OutOfScreen>("Out");
        On(o);
        Host.Frame();
        // A hit from the car's front alone must not fail the level, even after 3 s.
        o.SendMessage("OnCollisionEnter2D", new Collision2D { collider = lv.front.GetComponent<Collider2D>() });
        Host.Run(3f);
        AssertFailed(lv, false);

        // Both a collision and a trigger from the car body arrive, yet only one fail follows. It
        // falls between 1.9 s and 2.1 s, and no second failSound is logged 3 s later.
        o.SendMessage("OnCollisionEnter2D", new Collision2D { collider = lv.player.GetComponent<Collider2D>() });
        Enter(o, lv.player);
        Host.Run(1.9f);
        AssertFailed(lv, false);
        Host.Run(0.2f);
        AssertFailed(lv, true);
        Host.Run(3f);
        Assert.Equal(1, Count("sound soundsSource: failSound"));
        // After failing, a tap must not start the car.
        lv.player.SendMessage("OnMouseUp");
        Assert.False(lv.player.IsMoving);
    }

    [Fact]
    public void GameOverObjectFailsOnlyWhenTheCarIsNotInTheLift()
    {
        var lv = OpenLevel();
        var d = Add<PlayerUpOnDetector>("LiftDetector");
        var g = Add<GameOverObject_Level_1_2>("GameOver");
        g.levelManager = lv.manager;
        g.playerInLiftDetector = d;
        On(d, g);
        Host.Frame();
        // The car body is inside the lift detector, so hits on the game-over object from the front
        // and from the body cause no fail.
        Enter(d, lv.player.CarBody.transform);
        Enter(g, lv.front.transform);
        Enter(g, lv.player);
        Host.Run(2.1f);
        AssertFailed(lv, false);

        // Once the car has left the detector, the same front hit fails the level within 2.1 s.
        Exit(d, lv.player.CarBody.transform);
        Enter(g, lv.front.transform);
        Host.Run(2.1f);
        AssertFailed(lv, true);
    }

    [Fact]
    public void GasBurnsTheCarUnderItAndFailsTheLevel()
    {
        var lv = OpenLevel();
        var g = Add<GasWall>("Gas");
        g.gameObject.AddComponent<ParticleSystem>();
        g.steelBarAnimator = g.gameObject.AddComponent<Animator>();
        // The gas sits 0.8 above the car. The burn is expected between 1.9 s and 2.1 s after the
        // tap, and the fail 2.1 s later.
        g.transform.position = new Vector3(0, 0.8f, 0);
        On(g);
        Host.Frame();
        lv.player.SendMessage("OnMouseUp");
        Host.Run(1.9f);
        Assert.False(lv.player.PlayerIsFrozen);

        Host.Run(0.2f);
        Assert.False(lv.player.IsMoving);
        Assert.True(lv.player.PlayerIsFrozen);
        Assert.True(lv.body.GetCurrentAnimatorStateInfo(0).IsName("CarBodyBurn"));
        Assert.Equal(1, Count("sound soundsSource: denySound"));
        Host.Run(2.1f);
        AssertFailed(lv, true);
    }

    [Fact]
    public void FallDetectorSoundsOnceForTheCarOnly()
    {
        var lv = OpenLevel();
        var f = Add<FallDetector>("Fall");
        var rock = Add<BoxCollider2D>("rock");
        On(f);
        // An object other than the car triggers no sound, and a second entry by the car adds none.
        Enter(f, rock);
        Assert.Equal(0, Count("sound soundsSource: fallSound"));
        Enter(f, lv.player);
        Enter(f, lv.player);
        Assert.Equal(1, Count("sound soundsSource: fallSound"));
    }

    [Fact]
    public void CarPicksUpAtMostThreeStarsLightsThePanelAndTheStarsGo()
    {
        var lv = OpenLevel();
        // Four pickups are made so the test can show the count stops at three.
        var stars = Enumerable.Range(0, 4).Select(i => Add<PickUp>("star" + i)).ToArray();
        foreach (PickUp s in stars) s.gameObject.AddComponent<Animator>();
        On(stars);
        Host.Frame();

        // A hit from the front is not counted, and a second entry by the body on the same star is
        // not counted either, so the count is 1.
        Enter(stars[0], lv.front.transform);
        Enter(stars[0], lv.player);
        Enter(stars[0], lv.player);
        Assert.True(stars[0].GetComponent<Animator>().GetBool("disapear"));
        Assert.Equal(1, lv.counter.starsCountValue);
        Assert.True(lv.counter.starsPanel[0].activeImage.activeSelf);
        Assert.False(lv.counter.starsPanel[0].passiveImage.activeSelf);
        Assert.True(lv.counter.starsPanel[0].GetComponent<Animator>().GetBool("activate"));
        Assert.False(lv.counter.starsPanel[1].activeImage.activeSelf);
        foreach (PickUp s in stars.Skip(1)) Enter(s, lv.player);
        Assert.Equal(3, lv.counter.starsCountValue);
        // Pitch after the third pickup, compared to three decimals.
        Assert.Equal(1.907f, lv.counter.blipSound.pitch, 3);
        Assert.Equal(3, Count("sound blip: blip"));
        Assert.True(lv.counter.starsPanel[2].activeImage.activeSelf);

        // All four stars, including the uncounted fourth, are destroyed between 1.9 s and 2.1 s.
        // The check against null uses Unity's equality, which reports a destroyed object as null.
        Host.Run(1.9f);
        Assert.True(stars[0] != null);
        Host.Run(0.2f);
        Assert.All(stars, s => Assert.True(s == null));
    }

    [Fact]
    public void TapsStartAndStopTheCarUnlessFrozenPausedOrEndedAndStandingHonks()
    {
        var lv = OpenLevel();
        Host.Frame();
        int clicks = 0;
        // The handler counts click events. It is removed in finally because the event is static
        // and would otherwise keep counting in later tests.
        Action<Event<OnPointerClickEvent>> h = e => clicks++;
        EventDispatcher<OnPointerClickEvent>.OnEvent += h;
        try
        {
            lv.player.SendMessage("OnMouseUp");
            Assert.Equal(-200, lv.player.backWheel.motor.motorSpeed);
            Assert.True(lv.glow.activeSelf && lv.player.smoke.isPlaying && lv.body.GetBool("moving") && lv.person.GetBool("moving"));
            Assert.Equal(1, Count("sound motorSound: motorSound"));
            // The glow is only a flash after the tap and is off again by 0.12 s.
            Host.Run(0.12f);
            Assert.False(lv.glow.activeSelf);
            lv.player.SendMessage("OnMouseUp");
            Assert.False(lv.player.IsMoving || lv.player.smoke.isPlaying || lv.body.GetBool("moving") || lv.player.motorSound.isPlaying);
            Assert.Equal(2, Count("sound soundsSource: playerClickSound"));
            Assert.Equal(2, clicks);
            // The car stands still after the second tap. No horn is logged by 14.5 s, and exactly
            // one by 15.1 s.
            Host.Run(14.5f);
            Assert.Equal(0, Count("sound soundsSource: hornSound"));
            Host.Run(0.6f);
            Assert.Equal(1, Count("sound soundsSource: hornSound"));

            // Taps are ignored while frozen, while paused and after completion. The frozen 15 s
            // also adds no horn, and the clicks count stays at 2, so ignored taps send no click
            // event.
            lv.player.SetPlayerIsFrozen(true);
            lv.player.SendMessage("OnMouseUp");
            Host.Run(15f);
            Assert.Equal(1, Count("sound soundsSource: hornSound"));
            lv.player.SetPlayerIsFrozen(false);
            Time.timeScale = 0;
            lv.player.SendMessage("OnMouseUp");
            Time.timeScale = 1;
            lv.manager.isLevelCompleted = true;
            lv.player.SendMessage("OnMouseUp");
            Assert.False(lv.player.IsMoving || lv.glow.activeSelf);
            Assert.Equal(2, clicks);
        }
        finally { EventDispatcher<OnPointerClickEvent>.OnEvent -= h; }
    }

    [Fact]
    public void ReverseTurnsTheDetectedCarWithTheSameSpeed()
    {
        var lv = OpenLevel();
        var b = Add<MechanismButton>("Button");
        // The button is given a sprite from the Mechanisms/buttons sheet.
        b.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Mechanisms/buttons")[0];
        var d = Add<PlayerUpOnDetector>("Detector");
        var r = Add<Reverse>("Reverse");
        r.button = b;
        r.playerDetector = d;
        r.disk = Make("disk", r.transform);
        On(b, d, r);
        Host.Frame();
        lv.player.SendMessage("OnMouseUp");
        // The car is not on the detector, so pressing the button does nothing.
        b.SendMessage("OnMouseDown");
        Assert.Equal(0, Count("sound soundsSource: jumpSound"));

        Enter(d, lv.player.CarBody.transform);
        b.SendMessage("OnMouseDown");
        Assert.Equal(1, Count("sound soundsSource: jumpSound"));
        // The car now faces left and its wheel anchors swap. The motor speed flips from -200 to
        // 200, keeping the same size.
        Assert.Equal(-1, lv.player.transform.right.x, 4);
        Assert.Equal(1, lv.player.backWheel.anchor.x);
        Assert.Equal(-1, lv.player.frontWheel.anchor.x);
        Assert.Equal(200, lv.player.backWheel.motor.motorSpeed);

        Exit(d, lv.player.CarBody.transform);
        // After the car has left the detector and the disk is moved to y -0.3, pressing again
        // turns the car back with speed -200.
        r.disk.transform.localPosition = new Vector3(0, -0.3f, 0);
        b.SendMessage("OnMouseDown");
        Assert.Equal(1, lv.player.transform.right.x, 4);
        Assert.Equal(-200, lv.player.backWheel.motor.motorSpeed);
    }

    [Fact]
    public void CarFrontBroadcastsHitsOfTaggedObjectsOnly()
    {
        var lv = OpenLevel();
        lv.front.AddComponent<CarBodyFront>();
        var hits = new System.Collections.Generic.List<GameObject>();
        Action<Event<OnCollisionEvent>> h = e => hits.Add(e.data.collisonGameObject);
        EventDispatcher<OnCollisionEvent>.OnEvent += h;
        try
        {
            var wall = Add<BoxCollider2D>("wall");
            var door = Add<BoxCollider2D>("door", null, "door");
            lv.front.SendMessage("OnCollisionEnter2D", new Collision2D { collider = wall });
            lv.front.SendMessage("OnCollisionEnter2D", new Collision2D { collider = door });
            // Only the object tagged "door" is broadcast; the untagged wall is not.
            Assert.Equal(new[] { door.gameObject }, hits);
        }
        finally { EventDispatcher<OnCollisionEvent>.OnEvent -= h; }
    }

    /// <summary>
    /// Each case lists the step times, the button time, the end time, the next scene, the music and
    /// the number of story sounds.
    /// </summary>
    [Theory]
    [InlineData("Construction_StartHistory", typeof(ConstructonHistoryStart), "2 6 10.5 14.5 18.5 23.5", 25.5f, 33.5f, "Construction_1", "historyThemeMusic", 5)]
    [InlineData("Construction_EndHistory", typeof(ConstructonHistoryEnd), "2 5", 12f, 31f, "WorldsMap", "historyEndThemeMusic", 3)]
    public void StoryShowsItsStepsInTimeThenLoadsTheNextScene(string scene, Type type, string times, float button, float end, string next, string music, int sounds)
    {
        StartGame();
        // The invariant culture parses "10.5" the same way whatever the current culture is.
        float[] at = times.Split(' ').Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        MonoBehaviour story = null;
        GameObject[] steps = null;
        Animator btn = null;
        Load(scene, () =>
        {
            GameObject go = Make("Story");
            story = (MonoBehaviour)go.AddComponent(type);
            steps = at.Select(t => Make("step", go.transform)).ToArray();
            On(steps);
            btn = Add<Animator>("next", go.transform);
            // Every public AudioClip field gets a clip named after the field, so "sound
            // soundsSource: <field>" shows which field played, and the sum checked below counts
            // them.
            foreach (FieldInfo f in type.GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(story, Clip(f.Name));
            Set(story, "steps", steps);
            Set(story, "nextButtonAnimation", btn);
            On(btn.gameObject, go);
        });
        Host.Frame();
        // All times are measured from the end of the first frame after the load.
        float t0 = Time.time;
        Assert.All(steps, s => Assert.False(s.activeSelf));
        Assert.Equal(-1, Screen.sleepTimeout);

        for (int i = 0; i < at.Length; i++)
        {
            // Each step must be hidden 0.05 s before its time and shown 0.05 s after it. For
            // example, a step at 2 is hidden at t0+1.95 and shown at t0+2.05.
            Host.Run(t0 + at[i] - 0.05f - Time.time);
            Assert.False(steps[i].activeSelf);
            Host.Run(0.1f);
            Assert.True(steps[i].activeSelf);
        }
        Host.Run(t0 + button + 0.05f - Time.time);
        Assert.True(btn.GetCurrentAnimatorStateInfo(0).IsName("Activate"));
        Assert.Equal(1, Count("snapshot low in 8 s"));
        Assert.Equal(1, Count("sound backgroundMusic: " + music));
        Assert.Equal(sounds, type.GetFields().Where(f => f.FieldType == typeof(AudioClip)).Sum(f => Count("sound soundsSource: " + f.Name)));
        // The scene must still be active 0.05 s before the end time and replaced by the next scene
        // 0.05 s after it. The story object is then destroyed, so it compares equal to null.
        Host.Run(t0 + end - 0.05f - Time.time);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal(next, SceneManager.GetActiveScene().name);
        Assert.True(story == null);
    }
}
