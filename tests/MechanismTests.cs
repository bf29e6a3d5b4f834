/*
 * Drives game mechanisms through scripted clicks, mouse messages and trigger entries, then checks
 * sprites, animator parameters, transforms, physics values and counted sound entries. Each test
 * opens a level, builds its objects with the GameTest helpers and passes them to On. It then steps
 * simulated time with Host.Frame and Host.Run, so timed behaviour is checked at fixed offsets.
 * Local helpers compose those calls: Btn makes a clickable button, MakeLift a lift with floors,
 * and Belt a conveyor with its own button. Sound checks count entries of the form "sound <source>:
 * <clip>", so each expected count depends on the names a test gives its sources.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanismTests : GameTest
{
    /// <summary>
    /// The sprite comes from the Mechanisms/buttons sheet because the tests compare sprite names
    /// with buttons_0 and buttons_1; the renderer is added before On.
    /// </summary>
    static MechanismButton Btn()
    {
        var b = Add<MechanismButton>("btn");
        Put<SpriteRenderer>(b).sprite = Resources.LoadAll<Sprite>("Mechanisms/buttons")[0]; On(b);
        return b;
    }

    /// <summary>
    /// Adds the component to c's own GameObject, so several behaviours can share one object, as a
    /// conveyor shares its object with its effector and animator.
    /// </summary>
    static T Put<T>(Component c) where T : Component { return c.gameObject.AddComponent<T>(); }
    /// <summary>
    /// A press is simulated by sending OnMouseDown by name to the component's GameObject instead of
    /// through real input.
    /// </summary>
    static void Click(Component c) { c.SendMessage("OnMouseDown"); }
    static string Spr(Component b) { return b.GetComponent<SpriteRenderer>().sprite.name; }
    static float Y(Component c) { return c.transform.localPosition.y; }
    static float X(Component c) { return c.transform.localPosition.x; }
    static bool Is(Animator a, string s) { return a.GetCurrentAnimatorStateInfo(0).IsName(s); }
    /// <summary>
    /// Snd counts clips played through the shared soundsSource; Own counts entries whose source and
    /// clip both carry the name n.
    /// </summary>
    int Snd(string c) { return Count("sound soundsSource: " + c); }
    int Own(string n) { return Count("sound " + n + ": " + n); }
    /// <summary>
    /// GetComponentsInChildren also returns the root's own Transform, so one is subtracted;
    /// inactive children are counted too. For a parent with three spawned rocks this yields 3.
    /// </summary>
    static int Kids(Component c) { return c.GetComponentsInChildren<Transform>(true).Length - 1; }
    static PlayerUpOnDetector Det() { var d = Add<PlayerUpOnDetector>("det"); On(d); return d; }

    /// <summary>
    /// With no floors given the lift gets floors 0 and 2, and every lift built here has speed 5;
    /// MakeLift(1) starts on the floor at 2.
    /// </summary>
    static Lift MakeLift(int floor = 0, params float[] floors)
    {
        var l = Add<Lift>("lift");
        l.floorsCoordinates = floors.Length > 0 ? floors : new[] { 0f, 2f }; l.currentFloorIndex = floor; l.speed = 5;
        return l;
    }

    /// <summary>
    /// The conveyor lives on an AudioSource object named n, with one Animator and an Effector2D on
    /// the same object; isWorking is set before On, so a belt can begin running or stopped.
    /// </summary>
    static Conveyer Belt(string n, bool on = false)
    {
        var c = Put<Conveyer>(Audio(n));
        Put<Effector2D>(c); c.button = Btn(); c.isWorking = on; c.animators = new[] { Put<Animator>(c) }; On(c);
        return c;
    }

    [Fact]
    public void ButtonClickSwapsSpriteAndDeniesWhenDisabled()
    {
        // Of the five clicks after the first, only one more raises OnClick, so n ends at 2; the
        // paused click and the click after level completion are two of the ones that do not.
        OpenLevel(); var b = Btn(); int n = 0; b.OnClick += () => n++;
        Host.Frame(); Click(b); Assert.True(n == 1 && Spr(b) == "buttons_1" && Snd("buttonClick") == 1);
        Host.Run(0.3f); Assert.Equal("buttons_0", Spr(b)); b.IsDisableDefaultSound = true;
        // With IsDisableDefaultSound set, the press makes no click sound and the count stays at 1.
        Click(b); Assert.Equal(1, Snd("buttonClick")); b.Disable();
        // A disabled button still shows the pressed sprite, and after 0.4 s the deny sound has
        // played once.
        Click(b); Host.Run(0.4f); Assert.True(Spr(b) == "buttons_1" && Snd("denySound") == 1); b.Undisable();
        Time.timeScale = 0; Click(b); Time.timeScale = 1; LevelManager.instance.isLevelCompleted = true;
        Click(b); Assert.True(n == 2 && Spr(b) == "buttons_0");
    }

    [Fact]
    public void LiftStepsGoesToFloorsSelfMovesAndHalts()
    {
        var lv = OpenLevel(); var s = Add<LiftSettings>("set");
        // These settings replace the floors MakeLift set: the lift later stops at 4, a floor only
        // the settings list has.
        s.floorsCoordinates = new[] { 0f, 2f, 4f }; s.currentFloorIndex = 1; s.speed = 2;
        var l = MakeLift(); l.liftSettings = s; l.buttonUp = Btn(); l.buttonDown = Btn();
        l.stopSound = Audio("stop"); l.rotatingGear = Make("gear").transform; var nb = Add<LiftNumberButtons>("nb");
        nb.lift = l; nb.number1 = Btn(); nb.number2 = Btn(); nb.number3 = Btn(); var h = MakeLift(0, 0f, 1f, 2f);
        h.isSelfMoving = h.isHorizontal = true; h.selfMovingDelay = 1.5f; On(s, l, nb, h);
        // After one frame the lift sits on index 1 of the settings floors, at 2.
        Host.Frame(); Assert.Equal(2f, Y(l));
        // 1.25 s after the up press the lift is near 3, between the floors at 2 and 4, with its
        // moving sound playing.
        Click(l.buttonUp); Host.Run(1.25f); Assert.True(Y(l) > 2.9f && Y(l) < 3.1f && l.movingSound.isPlaying);
        // The down press during travel does not turn the lift back: the stop sound comes between
        // 0.95 s and 1.05 s later, and the lift rests at 4 on index 2.
        Click(l.buttonDown); Host.Run(0.95f); Assert.Equal(0, Own("stop"));
        Host.Run(0.1f); Assert.Equal(1, Own("stop")); Host.Run(0.3f); Assert.Equal(4f, Y(l), 4);
        Assert.True(l.currentFloorIndex == 2 && l.rotatingGear.localRotation.z != 0 && !l.movingSound.isPlaying);
        // An up press on the top floor does not start motion, while number1 sends the lift down to
        // the floor at 0.
        Click(l.buttonUp); Assert.False(l.isMoving); Click(nb.number1); Host.Run(2.6f); Assert.Equal(0f, Y(l), 4);
        // The self-moving horizontal lift (floors 0, 1, 2, delay 1.5 s) is at 2 here and at 1
        // after another 2.5 s.
        Assert.Equal(2f, X(h)); Host.Run(2.5f); Assert.Equal(1f, X(h));
        // After CompleteLevel the self-moving lift is still strictly between 0 and 1 five seconds
        // later, although at speed 5 that span takes well under a second.
        Host.Run(1.5f); lv.manager.CompleteLevel(); Host.Run(5f); Assert.InRange(X(h), 0.01f, 0.99f);
    }

    [Fact]
    public void KranesDropThriceThenMoveBalances()
    {
        OpenLevel(); var k = Put<BalanceKranesMover>(Audio("k")); var b = Btn(); var a = Add<Animator>("a");
        // spawnButton is set by name through Set, unlike the public fields around it.
        Set(k, "spawnButton", b); k.animators = new[] { a };
        k.numbers = new[] { Make("0", k.transform), Make("1", k.transform), Make("2", k.transform) };
        var l1 = k.balance1Lift = MakeLift(); var l2 = k.balance2Lift = MakeLift(1);
        On(l1, l2, a, k); Host.Frame();
        for (int i = 1; i <= 3; i++)
        {
            Click(b); Host.Run(1f); Assert.True(Own("k") == i && Spr(b) == "buttons_1" && !k.numbers.Any(o => o.activeSelf));
            Host.Run(1f); Assert.Equal(i < 3 ? "buttons_0" : "buttons_1", Spr(b));
            // Skip(i).Take(1) expects numbers[i] to be the only active digit: numbers[1] after the
            // first drop, numbers[2] after the second, and none after the third, because Skip(3)
            // is empty.
            Assert.True(k.numbers.Where(o => o.activeSelf).SequenceEqual(k.numbers.Skip(i).Take(1)));
        }
        // 3.1 s after the third drop the balances trade floors: l1 goes from index 0 to 1, and l2
        // goes from 1 to 0.
        Host.Run(3.1f); Assert.True(l1.currentFloorIndex == 1 && l2.currentFloorIndex == 0);
        Assert.True(a.GetBool("moving") && a.GetBool("moving_3"));
    }

    [Fact]
    public void StopSignFreezesStoppedCarAndLowersLift()
    {
        var lv = OpenLevel(); var pl = lv.player; Component car = pl.CarBody.transform;
        // Each call builds a fresh puzzle with its lift on index 1, so the q and p runs start from
        // the same setup.
        System.Func<Level_2_Puzzle_1> make = () =>
        {
            var z = Add<Level_2_Puzzle_1>("p");
            z.detector = Add<PlayerUpOnDetector>("det"); z.stopAnimator = Add<Animator>("stop");
            z.lift = MakeLift(1); z.cameraMoverZone = Make("zone"); z.finger = Make("finger");
            On(z.detector, z.stopAnimator, z.lift, z.finger.transform, z); Host.Frame();
            return z;
        };
        var q = make();
        // Entering and leaving again leaves the stop sign hidden and the finger off.
        Enter(q.detector, car); Exit(q.detector, car); Assert.False(q.stopAnimator.GetBool("visible") || q.finger.activeSelf);
        // After that exit, a re-entry and two mouse-ups do not freeze the player.
        Enter(q.detector, car); pl.SendMessage("OnMouseUp"); pl.SendMessage("OnMouseUp"); Assert.False(pl.PlayerIsFrozen);
        var p = make();
        Enter(p.detector, car); Assert.True(p.stopAnimator.GetBool("visible") && p.finger.activeSelf);
        pl.SendMessage("OnMouseUp"); Assert.False(pl.PlayerIsFrozen);
        // On a first entry the player freezes only on the second mouse-up, which also shows the
        // camera zone and hides the finger.
        pl.SendMessage("OnMouseUp"); Assert.True(pl.PlayerIsFrozen && p.cameraMoverZone.activeSelf && !p.finger.activeSelf);
        // The lift starts between 0.45 s and 0.55 s after the freeze.
        Host.Run(0.45f); Assert.False(p.lift.isMoving); Host.Run(0.1f); Assert.True(p.lift.isMoving);
        Host.Run(4.5f); Assert.False(pl.PlayerIsFrozen || p.stopAnimator.GetBool("visible"));
    }

    [Fact]
    public void DoorTogglesColliderAndGloomButNotOnTheCar()
    {
        Component car = OpenLevel().player.CarBody.transform; var d = Add<DoorOpeningClosing>("door");
        var a = Put<Animator>(d); var sh = d.roomShadowAnimator = Add<Animator>("sh"); var g = Add<SpriteRenderer>("g");
        d.doorSoundSource = Audio("ds", d.transform); d.collider = Put<BoxCollider2D>(d); d.button = Btn();
        var m = Add<BlackRoomLightManager>("m"); m.gloomSprites = new[] { g }; m.door = d;
        var ob = Add<DoorOpenButton>("ob"); ob.doorOpening = d;
        On(d.doorSoundSource, d, sh, g, m, ob); Host.Frame(); Click(d.button);
        // The first click opens the door, sets open on both animators, plays the ring sound and
        // the door's own sound, and dims the gloom sprite to alpha 0.7.
        Assert.True(d.IsOpen && a.GetBool("open") && sh.GetBool("open") && Snd("ringBallSound") == 1 && Own("ds") == 1);
        Assert.Equal(0.7f, g.color.a, 4); Host.Run(0.5f); Assert.True(!d.doorSoundSource.isPlaying && d.collider.enabled);
        Click(d.button); Host.Run(0.32f); Assert.True(d.IsOpen && !d.collider.enabled);
        // While the car is inside the door's trigger, a click leaves the door open.
        Enter(d, car); Click(d.button); Assert.True(d.IsOpen); Exit(d, car); Host.Run(0.8f); Click(d.button);
        Assert.False(d.IsOpen || a.GetBool("open") || !d.collider.enabled); Assert.Equal(0.7f, g.color.a, 4);
        // Closing starts at alpha 0.7 and brings the gloom sprite back to full alpha by 0.22 s
        // later.
        Host.Run(0.22f); Assert.Equal(1f, g.color.a, 4);
        // The first of three mouse-ups on DoorOpenButton comes 0.6 s after the close. The door is
        // open after the second and closed after the third, 0.12 s later, with the ring sound
        // heard twice in all.
        Host.Run(0.6f); ob.SendMessage("OnMouseUp"); Host.Run(0.2f); ob.SendMessage("OnMouseUp"); Assert.True(d.IsOpen);
        Host.Run(0.12f); ob.SendMessage("OnMouseUp"); Assert.True(!d.IsOpen && Snd("ringBallSound") == 2);
    }

    [Fact]
    public void BarSlidesLockFreesAndScissorsCutOnce()
    {
        OpenLevel(); var sd = Add<SliceDoorHorisontal>("sd");
        var bar = (sd.balka = Make("bar", sd.transform)).transform; sd.button = Btn(); sd.moveAudio = Audio("mv");
        sd.gearTransform = Make("gear").transform; sd.gearShadowTransform = Make("shadow").transform;
        var lk = Add<LockWithBar>("lock"); Put<Animator>(lk); lk.button = sd.button; lk.isReverse = true;
        var r1 = lk.lockedRigidbody = Add<Rigidbody2D>("rb"); r1.isKinematic = true;
        var sc = Put<Scissors>(Audio("sc")); Put<Animator>(sc);
        var sl = Add<ScissorableLocker>("sl"); sl.scissors = sc; sl.animator = Add<Animator>("sla");
        var r2 = sl.lockedRb = Add<Rigidbody2D>("rb2"); r2.isKinematic = true; int cuts = 0;
        On(bar, sd, sd.moveAudio, lk, sc, sl, sl.animator); Host.Frame();
        // OnCut is hooked after the first frame; the bar starts at x 0.05.
        sc.OnCut += () => cuts++; Assert.Equal(0.05f, X(bar)); Click(sd.button);
        // The first press also unlocks LockWithBar, because both share the same button. The locked
        // body turns dynamic, and reverse is set because isReverse is true.
        Assert.True(!r1.isKinematic && lk.animator.GetBool("unlocked") && lk.animator.GetBool("reverse") && sd.moveAudio.isPlaying);
        Host.Run(0.4f); Click(sd.button); Host.Run(0.34f);
        // A second press 0.4 s in leaves the bar closed at x -1.85, the gear turned and the move
        // sound stopped 0.34 s later.
        Assert.True(!sd.IsOpen && X(bar) == -1.85f && sd.gearTransform.localRotation.z != 0 && !sd.moveAudio.isPlaying);
        Click(sd.button); Host.Run(0.74f); Assert.True(sd.IsOpen); Click(sc); Click(sc);
        // The second of the two quick clicks is ignored: there is one cut, one scissors sound, and
        // the locker's body is freed.
        Assert.True(cuts == 1 && Is(sc.anim, "cut") && Own("sc") == 1 && !r2.isKinematic && sl.animator.GetBool("unlock"));
        // One second later a click cuts again.
        Host.Run(1f); Click(sc); Assert.Equal(2, cuts);
    }

    [Fact]
    public void ConveyorFanAndDetectorsSwitchAndPush()
    {
        var lv = OpenLevel(); Component car = lv.player.CarBody.transform; var rb = lv.player.GetComponent<Rigidbody2D>();
        var f = Add<FanTube>("fan"); f.rotor = Make("rotor", f.transform).transform;
        var j = Put<HingeJoint2D>(f.rotor); var ps = Add<ParticleSystem>("ps", f.transform);
        f.button = Btn(); f.fanSound = Audio("fs", f.transform);
        f.streamDetector = Det(); f.fanZoneDetector = Det(); f.direction = Vector2.right;
        var fd = Put<FanDisabler>(Det()); fd.fans = new[] { f };
        var ds = Enumerable.Range(0, 7).Select(i => Det()).ToArray(); var d11 = Add<MechanismsStartStopDetector_11lvl>("d11");
        d11.detector1 = ds[0]; d11.detector2 = ds[1]; d11.detector3 = ds[2]; d11.detector4 = ds[3];
        var g1 = d11.gasWall1 = Add<GasWall>("g1"); var g2 = d11.gasWall2 = Add<GasWall>("g2");
        g1.isFreeze = g2.isFreeze = true;
        var c = d11.conveyer1 = Belt("c1", true); d11.conveyer2 = Belt("c2", true); d11.conveyer3 = Belt("c3", true);
        var d15 = Add<MechanismsStartStopDetector_15lvl>("d15"); var l = MakeLift(1); l.enabled = false;
        d15.detector1 = ds[4]; d15.detector2_EnableLifts = ds[5]; d15.puzzle2FanTube = f; d15.lifts = new[] { l };
        var d18 = Add<MechanismsStartStopDetector_1_18lvl>("d18"); d18.puzzle1RemoveDetecter = ds[6]; d18.puzzle1 = Make("puzzle");
        On(f.rotor, f.fanSound, ps, f, d11, d15, l, d18, d18.puzzle1.transform); Host.Frame();
        // The click and the direct Stop call together leave the running belt off, with no
        // effector, no working flag and no sound.
        Click(c.button); c.Stop();
        Assert.False(c.effector.enabled || c.animators[0].GetBool("working") || c.GetComponent<AudioSource>().isPlaying);
        // A click 0.32 s later starts the belt again and plays its own sound once.
        Host.Run(0.32f); Click(c.button); Assert.True(c.effector.enabled && c.animators[0].GetBool("working") && Own("c1") == 1);
        Click(f.button); Assert.True(j.motor.motorSpeed == 600 && f.fanSound.isPlaying && ps.isPlaying);
        // With the car in both the fan zone and the stream, one frame gives it x velocity 1.248.
        // Leaving only the fan zone keeps that value after another frame.
        Enter(f.fanZoneDetector, car); Enter(f.streamDetector, car); Host.Frame(); Assert.Equal(1.248f, rb.velocity.x, 4);
        Exit(f.fanZoneDetector, car); Host.Frame(); Assert.Equal(1.248f, rb.velocity.x, 4);
        // The FanDisabler entry drops the motor to 10 and stops the fan sound and particles.
        Enter(fd, car); Assert.True(j.motor.motorSpeed == 10 && !f.fanSound.isPlaying && !ps.isPlaying);
        // After the disabler, neither a button press with the d15 detector entered nor a press
        // with the level completed restarts the fan; the motor stays at 10.
        Click(f.button); Enter(ds[4], car); Assert.Equal(10f, j.motor.motorSpeed);
        Click(f.button); lv.manager.CompleteLevel(); Assert.Equal(10f, j.motor.motorSpeed);
        // ds[0] unfreezes gas wall 1 and turns conveyor 1 off and conveyor 2 on. ds[1] refreezes
        // wall 1 and frees wall 2. After ds[2] and ds[3], wall 2 is frozen and conveyors 2 and 3
        // are off.
        Enter(ds[0], car); Assert.True(!g1.isFreeze && !c.isWorking && d11.conveyer2.isWorking);
        Enter(ds[1], car); Assert.True(g1.isFreeze && !g2.isFreeze); Enter(ds[2], car); Enter(ds[3], car);
        Assert.True(g2.isFreeze && !d11.conveyer2.isWorking && !d11.conveyer3.isWorking);
        // The lift was built disabled; after ds[5] and one frame it sits at 2, its index-1 floor.
        Enter(ds[5], car); Host.Frame(); Assert.Equal(2f, Y(l));
        Enter(ds[6], car); Assert.False(d18.puzzle1.activeSelf);
    }

    [Fact]
    public void GasWallLoopsFreezesAndBurnsTheCarOnce()
    {
        var lv = OpenLevel(); var g = Put<GasWall>(Audio("gas"));
        var ps = Put<ParticleSystem>(g); var a = g.steelBarAnimator = Add<Animator>("bar");
        // The wall starts at y 5, and closedTime is 1 and openTime is 3.
        g.closedTime = 1; g.openTime = 3; g.transform.position = new Vector3(0, 5, 0); On(a, g);
        Host.Frame(); Assert.True(Is(a, "CollectEnergy") && !ps.isPlaying);
        // Gas starts by 2.02 s with one gas sound, stops within the next second, and CollectEnergy
        // returns one second after that.
        a.Stop(); Host.Run(2.02f); Assert.True(ps.isPlaying && Own("gas") == 1);
        Host.Run(1f); Assert.False(ps.isPlaying || Is(a, "CollectEnergy"));
        Host.Run(1f); Assert.True(Is(a, "CollectEnergy")); g.isFreeze = true;
        // While isFreeze is set, six seconds pass with no gas and no CollectEnergy state.
        a.Stop(); Host.Run(6f); Assert.False(ps.isPlaying || Is(a, "CollectEnergy")); g.isFreeze = false;
        Host.Run(2.1f); g.transform.position = new Vector3(0, 0.9f, 0);
        // 0.5 s after the wall moves to y 0.9 the player is frozen, the car body plays
        // CarBodyBurn, and the deny sound has played once.
        Host.Run(0.5f); Assert.True(lv.player.PlayerIsFrozen && Is(lv.body, "CarBodyBurn") && Snd("denySound") == 1);
        Host.Run(2f); Assert.True(lv.fail.activeSelf);
        // After eight more seconds the gas sound has played three times in all.
        a.Stop(); Host.Run(8f); Assert.True(Own("gas") == 3 && !Is(a, "CollectEnergy"));
    }

    [Fact]
    public void GrinderSpawnsRocksThenClearsAndGoes()
    {
        OpenLevel(); var gm = Put<GrinderMachine>(Audio("gr")); var t = Make("rock"); var a = Put<Animator>(gm);
        t.transform.localScale = new Vector3(2, 2, 2); gm.rockTemplates = new[] { t }; gm.animators = new[] { a };
        gm.spawnerObject = Make("sp").transform; gm.spawnerObject.position = new Vector3(3, 4, 0);
        var rp = gm.rocksParent = Make("rocks").transform; var tl = gm.trafficLights = Add<TrafficLights>("tl");
        Put<Animator>(tl).SetBool("is_red", true); gm.button = Btn(); gm.conveer = Belt("belt", true);
        gm.trap = Make("trap"); var ta = gm.trapDisablingAnimator = Add<Animator>("ta");
        On(gm, tl, rp, gm.trap.transform, ta);
        Host.Frame(); Click(gm.button); Assert.True(a.GetBool("working") && Own("gr") == 1);
        // With a template of scale 2, between 3 and 6 rocks appear within a second. Each is scaled
        // between 1.4 and 2 and placed at the spawner's (3, 4, 0).
        Host.Run(1f); Assert.InRange(Kids(rp), 3, 6); Assert.All(rp.GetComponentsInChildren<Transform>(true).Skip(1), r =>
            Assert.True(r.localScale.x >= 1.4f && r.localScale.x <= 2 && r.position == new Vector3(3, 4, 0)));
        // A press while the grinder works is refused with the deny sound.
        Click(gm.button); Assert.Equal(1, Snd("denySound"));
        Host.Run(7.02f); Assert.False(a.GetBool("working") || gm.sound.isPlaying || gm.conveer.isWorking);
        // The rock count taken here must not change over the next second, so spawning has ended by
        // the time the lights leave red.
        int n = Kids(rp); Host.Run(1f); Assert.True(!tl.GetComponent<Animator>().GetBool("is_red") && n == Kids(rp) && gm.trap != null);
        // Unity's overloaded equality makes a destroyed object compare equal to null, which is how
        // removal of the trap and the rocks parent is checked.
        Host.Run(1f); Assert.True(gm.trap == null && rp == null && ta.GetBool("disable"));
        // The machine itself is destroyed between 1.9 s and 2 s after that.
        Host.Run(1.9f); Assert.True(gm != null); Host.Run(0.1f); Assert.True(gm == null);
    }

    [Fact]
    public void SpawnerGunBalloonAndCarousel()
    {
        OpenLevel(); var sp = Add<TubeLoadSpawner>("sp");
        sp.button = Btn(); sp.loadTemplate = Make("load"); sp.maxSpawnCount = 2; var gun = Add<StarGun>("gun");
        gun.button = Btn(); gun.bullet = Add<Rigidbody2D>("bullet"); var bb = Add<BalloonBurst>("bb");
        var star = Add<Rigidbody2D>("star"); star.mass = 5; var bs = Add<SpriteRenderer>("balloon"); var pp = Add<ParticleSystem>("pp");
        Set(bb, "starRgBody", star); Set(bb, "balloonGameObject", bs.gameObject); Set(bb, "balloonSprite", bs);
        // Each clip is created with a name and a length of one sample; Snd("pop") and Snd("halt")
        // count by that name.
        Set(bb, "sound", AudioClip.Create("pop", 1, 1, 1, false)); Set(bb, "patchParticles", pp);
        var k = Put<Karusel>(Audio("kr")); var cj = k.circleJoint = Put<HingeJoint2D>(k);
        k.button = Btn(); k.stopSoundClip = AudioClip.Create("halt", 1, 1, 1, false); On(sp, gun, bb, bs, k);
        Host.Frame(); for (int i = 0; i < 3; i++) { Click(sp.button); Host.Run(0.32f); }
        // Without includeInactive, the three transforms are the spawner plus two loads: with
        // maxSpawnCount 2 the third press is denied.
        Assert.True(sp.GetComponentsInChildren<Transform>().Length == 3 && Spr(sp.button) == "buttons_1" && Snd("denySound") == 1);
        Click(gun.button); Assert.Equal(1, Snd("pipeOutSound"));
        // The second gun press 0.32 s later is denied, and the bullet's velocity is (20, 0).
        Host.Run(0.32f); Click(gun.button); Assert.True(gun.bullet.velocity == new Vector2(20, 0) && Snd("denySound") == 2);
        // Bursting sets the star's mass from 5 to 1, hides the balloon sprite and plays the pop
        // clip and patch particles.
        Click(bb); Assert.True(Snd("pop") == 1 && pp.isPlaying && !bs.enabled && star.mass == 1);
        // 0.2 s later the balloon object is destroyed, while the BalloonBurst object remains.
        Host.Run(0.2f); Assert.True(bs == null && bb != null);
        Click(k.button); Assert.True(Own("kr") == 1 && cj.motor.motorSpeed == 20);
        Host.Run(0.32f); Click(k.button); Assert.Equal(1, Snd("halt"));
        // The stop press winds the motor down instead of halting it at once: the speed is between
        // 1 and 19 after 0.2 s, and 0 with the sound stopped after 3 s more.
        Host.Run(0.2f); Assert.InRange(cj.motor.motorSpeed, 1f, 19f);
        Host.Run(3f); Assert.True(cj.motor.motorSpeed == 0 && !k.GetComponent<AudioSource>().isPlaying);
    }
}
