/*
 * Drives the game's control, hint, camera and walker scripts through the stub engine. Each test
 * builds objects, runs Host.Frame once so the scripts start, then feeds pointer messages, key or
 * touch state and timed runs, and checks positions, events and sound log lines. The pointer
 * helpers move Input.mousePosition to a world point through Camera.main, so tests that drag either
 * open a level first or add a camera tagged MainCamera. Event subscriptions are made after that
 * first frame, so only events raised by the test's own input are counted.
 */
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ALVIVO.Assets;
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>
    /// The rect is w*100 by 100 pixels, so Spr(4) is four times as wide as Spr(1) at the same
    /// height; the slider test uses this for its track and knob.
    /// </summary>
    static Sprite Spr(float w) { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, w * 100, 100), Vector2.zero); }
    /// <summary>
    /// Converts the world point to screen space with Camera.main, so scripts that map
    /// Input.mousePosition back to the world see (x, y); a main camera must exist before the first
    /// call.
    /// </summary>
    static void At(float x, float y = 0) { Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y)); }
    /// <summary>
    /// The pointer is placed before the message is sent, so a handler that reads the mouse sees the
    /// new point.
    /// </summary>
    static void Msg(Component c, string m, float x = 0, float y = 0) { At(x, y); c.SendMessage(m); }
    static void Drag(Component c, float x, float y = 0) { Msg(c, "OnMouseDrag", x, y); }
    /// <summary>
    /// Leaves the pointer where the last drag put it.
    /// </summary>
    static void Up(Component c) { c.SendMessage("OnMouseUp"); }
    static AudioClip Clip(string n) { return AudioClip.Create(n, 1, 1, 1, false); }
    /// <summary>
    /// Gives the component an AudioSource with a named clip, so sounds played from that source are
    /// counted by N under that name.
    /// </summary>
    static void Snd(Component c, string n) { c.gameObject.AddComponent<AudioSource>().clip = Clip(n); }
    static float X(Component c) { return c.transform.position.x; }
    /// <summary>
    /// Counts Log lines that start with "sound " and end, after trimming, with ": " plus the clip
    /// name, so a clip named "bigclang" is not counted as "clang".
    /// </summary>
    int N(string clip) { return Log.Split('\n').Count(l => l.StartsWith("sound ") && l.TrimEnd().EndsWith(": " + clip)); }

    /// <summary>
    /// The handler stays on the static event after the test; only clicks raised after this call are
    /// gathered, in the order they arrive.
    /// </summary>
    static List<GameObject> Clicks() { var l = new List<GameObject>(); EventDispatcher<OnPointerClickEvent>.OnEvent += e => l.Add(e.data.targetGameObject); return l; }

    [Fact]
    public void SliderFollowsThePointerWithinBounds()
    {
        OpenLevel();
        var lim = Add<SpriteRenderer>("lim");
        lim.sprite = Spr(4);
        var s = Add<SliderButton>("s");
        s.gameObject.AddComponent<SpriteRenderer>().sprite = Spr(1);
        s.limitRect = lim.gameObject;
        Snd(s, "drag");
        var p = Make("p");
        p.transform.position = new Vector3(10, 0);
        var r = Add<SliderButton>("r", p.transform);
        r.transform.localPosition = new Vector3(1.5f, 0);
        Set(r, "minPosX", 1f);
        Set(r, "maxPosX", 2f);
        r.useSpeedLimit = true;
        On(lim, s, r);
        On(p);
        Host.Frame();
        var clicks = Clicks();

        // Pressed at x 0.2, the knob keeps that grab offset: dragging to 1 moves it to 0.8, and
        // dragging to 3 stops it at 1.25 inside the four-unit track.
        Msg(s, "OnMouseDown", .2f);
        Assert.Equal(1, N("drag"));
        Drag(s, 1);
        Assert.Equal(.8f, X(s), 4);
        Drag(s, 3);
        Assert.Equal(1.25f, X(s), 4);
        Up(s);
        // The release plays buttonClickUp and raises one click whose target is the slider itself.
        Assert.Equal(1, N("buttonClickUp"));
        Assert.Same(s.gameObject, clicks[0]);
        // r sits at local 1.5 under p at x 10, so at world 11.5, with local bounds 1 to 2, that is
        // world 11 to 12; with the speed limit one drag toward 12.5 only reaches about 11.604, and
        // two far drags end clamped at 12.
        Msg(r, "OnMouseDown", 11.5f);
        Drag(r, 12.5f);
        Assert.Equal(11.604f, X(r), 3);
        Drag(r, 40);
        Drag(r, 40);
        Assert.Equal(12f, X(r), 4);
    }

    [Fact]
    public void DialCountsClockwiseUpAndDrivesItsObject()
    {
        OpenLevel();
        var d = Add<RollerControl>("d");
        var m = Add<MovableByRollControl>("m");
        var n = Add<MovableByRollControl>("n");
        m.control = n.control = d;
        n.useLimits = true;
        n.maxPos = .1f;
        n.minPos = -1;
        On(d, m, n);
        Host.Frame();
        int changes = 0;
        d.OnChange += () => changes++;

        // Moving the pointer from (1,0) to (0,-1) around the dial is a clockwise quarter turn:
        // Value rises by 90 while the z angle reads 270, that is -90, and m moves to 0.18.
        Drag(d, 1);
        Drag(d, 0, -1);
        Assert.Equal(90f, d.Value, 3);
        Assert.Equal(270f, d.transform.eulerAngles.z, 2);
        Assert.Equal(.18f, X(m), 4);
        // From (0,-1) to (-0.05,-1) is a further atan(0.05), about 2.862 degrees clockwise, so
        // Value reaches 92.862; of the three drags two raised OnChange and one tick sound played.
        Drag(d, -.05f, -1);
        Assert.Equal(2, changes);
        Assert.Equal(1, N("rollTickSound"));
        Assert.Equal(92.862f, d.Value, 2);
        Assert.Equal(.005724f, X(n), 4);
        // Pressing at (1,0) and dragging to the same point turns nothing, so Value stays at
        // 92.862.
        Msg(d, "OnMouseDown", 1);
        Drag(d, 1);
        Assert.Equal(92.862f, d.Value, 2);
    }

    [Fact]
    public void RopePulledToItsEndDropsTheLoadOnce()
    {
        OpenLevel();
        // The rope may be pulled down at most 2 units, and both v and c listen to it.
        var rope = Add<DraggableEasing>("rope");
        rope.direction = Vector2.down;
        rope.maxDist = 2;
        var a = rope.gameObject.AddComponent<Animator>();
        var v = Add<VerevkaSpusk>("v");
        v.verevka = rope;
        var b = v.fixedRigidbody = Add<Rigidbody2D>("b");
        b.isKinematic = true;
        var c = Add<VerevkaSpusk_Level_15_RockCrash>("c");
        Snd(c, "crash");
        c.verevka = rope;
        v.clangSound = c.clangSound = Clip("clang");
        v.whooshSound = c.whooshSound = Clip("whoosh");
        var an = Add<Animator>("an");
        var ps = Add<ParticleSystem>("ps");
        c.animators = new[] { an };
        c.particles = new[] { ps };
        var rock = Add<SpriteRenderer>("rock");
        c.rockGameObject = rock.gameObject;
        On(rope, v, b, c, an, ps, rock);
        Host.Frame();
        int ends = 0;
        rope.OnEndPointReached += () => ends++;

        Msg(rope, "OnMouseDown");
        // Only the downward part of the pointer move counts: the x of 0.3 is dropped, and moving
        // back up to -0.5 leaves the rope at -1.
        Drag(rope, .3f, -1);
        Drag(rope, 0, -.5f);
        Assert.Equal(new Vector3(0, -1), rope.transform.position);
        // Pulling past maxDist 2 raises OnEndPointReached once; v and c share the clang and whoosh
        // clips, and each clip is counted twice.
        Drag(rope, 0, -2.5f);
        Drag(rope, 0, -3);
        Assert.Equal(1, ends);
        Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("default"));
        Assert.False(b.isKinematic);
        Assert.Equal((2, 2), (N("clang"), N("whoosh")));
        Assert.True(an.GetBool("spusk"));
        // Timing after the end: the rock still shows at 0.48 s, is hidden with its particles
        // playing by 0.52 s, and is destroyed by 1.22 s.
        Host.Run(.48f);
        Assert.True(rock.enabled);
        Host.Run(.04f);
        Assert.False(rock.enabled);
        Assert.True(ps.isPlaying);
        Host.Run(.7f);
        Assert.True(rock == null);
        // A second pull to the end raises the event again, but no new clang or crash plays, so the
        // drop happens only once.
        Msg(rope, "OnMouseDown", 0, -2.5f);
        Drag(rope, 0, -5);
        Assert.Equal(2, ends);
        Assert.Equal((2, 1), (N("clang"), N("crash")));
    }

    [Fact]
    public void LiftButtonRaisesItsObjectOnceAtATime()
    {
        var lv = OpenLevel();
        var b = Add<ButtonMoveUp>("b");
        var lift = b.movingObject = Make("lift");
        b.moveTo = 1;
        b.movingSound = Audio("hum");
        On(b, b.movingSound);
        On(lift);
        Host.Frame();
        var clicks = Clicks();

        // The second release while the lift moves is ignored: one hum plays and, by the end, only
        // one click is counted.
        Up(b);
        Up(b);
        Assert.Equal(1, N("hum"));
        Host.Frame();
        // After one frame the lift has risen 0.04, and after one more second it stands at moveTo 1
        // with the sound stopped.
        Assert.Equal(.04f, lift.transform.position.y, 4);
        Host.Run(1);
        Assert.Equal(1f, lift.transform.position.y, 1);
        Assert.False(b.isMoving || b.movingSound.isPlaying);
        // Releases while time is paused or after the level is complete do nothing, so the click
        // list keeps its single entry.
        Time.timeScale = 0;
        Up(b);
        Time.timeScale = 1;
        lv.manager.isLevelCompleted = true;
        Up(b);
        Assert.Single(clicks);
    }

    [Fact]
    public void CarRidesThePlatformWhileDetected()
    {
        var lv = OpenLevel();
        var car = lv.player.transform;
        var body = lv.player.CarBody.transform;
        var home = Make("home").transform;
        car.parent = home;
        var pf = Add<MovingPlatform>("pf");
        pf.transform.position = new Vector3(5, 1);
        var d = pf.detector = Add<PlayerUpOnDetector>("d", pf.transform);
        var clr = Add<PlayerUpOnDetector>("clr");
        Set(clr.gameObject.AddComponent<MovingPlatformClearParentDetector>(), "movingPlatform", pf);
        On(d, clr);
        On(home.gameObject, pf.gameObject);
        Host.Frame();
        int ins = 0, outs = 0;
        d.OnEnter += () => ins++;
        d.OnExit += () => outs++;

        // Only the car body counts: touching with the front part leaves Detected false.
        Enter(d, lv.front.transform);
        Assert.False(d.Detected);
        Enter(d, body);
        // On detection the car is reparented to the platform while keeping its world position
        // (0,0,0); moving the platform up by 1 carries it along.
        Assert.True(d.Detected);
        Assert.Same(pf.transform, car.parent);
        Assert.Equal(Vector3.zero, car.position);
        pf.transform.position += Vector3.up;
        Exit(d, lv.front.transform);
        Exit(d, body);
        Assert.False(d.Detected);
        // After the exits the car returns under home at world (0,1,0), the height the platform
        // carried it to.
        Assert.Same(home, car.parent);
        Assert.Equal(Vector3.up, car.position);
        Enter(d, body);
        // The clear-parent detector sends the car back under home even though d has just detected
        // it again; the totals are two enters and one exit.
        Enter(clr, body);
        Assert.Same(home, car.parent);
        Assert.Equal((2, 1), (ins, outs));
    }

    [Fact]
    public void HitsSoundAndTheCarBreaksAndShiftsBodies()
    {
        var lv = OpenLevel();
        var car = lv.player.GetComponent<Collider2D>();
        var wall = Add<SurfaceHitSounds>("wall");
        var wood = Add<SurfaceHitSounds>("wood");
        wood.PlaySound = SurfaceHitSounds.SoundType.wood;
        var own = Add<SurfaceHitSounds>("own");
        own.customSound = Clip("clonk");
        var drops = Add<DropDropsSound>("drops");
        Snd(drops, "drip");
        var crate = Add<Level1Crate>("crate");
        var box = Add<Level1Crate>("box");
        Snd(box, "thud");
        var rd = Add<Rigidbody2D>("rd");
        var col = rd.gameObject.AddComponent<BoxCollider2D>();
        rd.gameObject.AddComponent<RigidbodyDisabler>();
        var cm = Add<Rigidbody2D>("cm");
        cm.gameObject.AddComponent<CenterOfMass>();
        var mod = Add<CenterOfMassModifier>("mod");
        mod.transform.position = new Vector3(-1, 0);
        var b3 = mod.object3d = Add<Rigidbody>("b3");
        b3.centerOfMass = new Vector3(0, 2, 3);
        var rope = Add<Rigidbody2D>("rope");
        var item = Add<SpringJoint2D>("item", rope.transform);
        item.gameObject.AddComponent<RopeItem>();
        item.gameObject.AddComponent<Rigidbody2D>();
        On(wall, wood, own, drops, crate, box, rd, cm, mod, item, rope);
        Host.Frame();
        var msgs = new List<string>();
        EventDispatcher<LevelMessageEvent>.OnEvent += e => msgs.Add(e.data.message);
        // One collision at speed 9 is reused for every surface that plays a hit sound.
        var hit = new Collision2D { collider = car, relativeVelocity = new Vector2(9, 0) };

        wall.SendMessage("OnCollisionEnter2D", hit);
        Assert.Equal(1, Count("vol:1"));
        wood.SendMessage("OnCollisionEnter2D", hit);
        own.SendMessage("OnCollisionEnter2D", hit);
        drops.SendMessage("OnParticleCollision", car.gameObject);
        // Entering with the front part gives no crate message; crate and box each give one with
        // the car collider, making two.
        Enter(crate, lv.front.transform);
        Enter(crate, car);
        Enter(box, car);
        Assert.Equal(new[] { 1, 2, 1, 1, 1 }, new[] { "wallBumpingSound", "woodBumpingSound", "clonk", "drip", "thud" }.Select(N));
        Assert.Equal(2, msgs.Count(m => m == "player_bumps_into_crate"));
        // A hit from the car body makes the rigidbody kinematic and turns its collider off, and
        // the object is gone within one second.
        rd.SendMessage("OnCollisionEnter2D", new Collision2D { collider = lv.player.CarBody.GetComponent<Collider2D>() });
        Assert.True(rd.isKinematic);
        Assert.False(col.enabled);
        Host.Run(1);
        Assert.True(rd == null);
        Assert.Equal(new Vector2(2.3f, 0), cm.centerOfMass);
        // While the car stays in the trigger placed at x -1, the 3D body's centre of mass changes
        // x from 0 to 1 and keeps y 2 and z 3.
        mod.SendMessage("OnTriggerStay2D", car);
        Assert.Equal(new Vector3(1, 2, 3), b3.centerOfMass);
        // The joint on the child connects to the parent's Rigidbody2D, not to the one on its own
        // object.
        Assert.Same(rope, item.connectedBody);
    }

    [Fact]
    public void HintsShowAndHideWithTheTapsAndZones()
    {
        var lv = OpenLevel();
        var body = lv.player.CarBody.transform;
        var g = Add<GuidePointer_1_1_Manager>("g");
        var p1 = g.pointer1 = Make("p1");
        var p2 = g.pointer2 = Make("p2");
        var up = g.buttonUp = Add<ButtonMoveUp>("up", null, "pointer_2");
        up.movingObject = Make("lift");
        up.movingSound = Audio("hum");
        var crate = Add<Level1Crate>("crate");
        var h = Add<GuideHelperManager_Level_1_3>("h");
        var sp = h.sliderPointer = Make("sp");
        var bp = h.doorBellPointer = Make("bp");
        var bell = h.doorBellButton = Add<MechanismButton>("bell");
        bell.gameObject.AddComponent<SpriteRenderer>().sprite = Spr(1);
        var door = h.doorDetector = Add<PlayerUpOnDetector>("door");
        var floor = h.passFloorDetector = Add<PlayerUpOnDetector>("floor");
        var sl = Add<SliderButton>("sl", g.transform, "pointer_1");
        Set(sl, "minPosX", 0f);
        var t = Add<GuideHelperManager_Level_1_10>("t");
        var f = t.finger = Make("f");
        f.AddComponent<FingerPointer>().isSlide = true;
        var fa = f.AddComponent<Animator>();
        var zone = t.showFingerDetector = Add<PlayerUpOnDetector>("zone");
        t.roller = Add<RollerControl>("roll");
        On(g, up, crate, h, bell, door, floor, sl, t, zone, t.roller);
        Host.Frame();

        // Level 1-1 guide: a release on the player hides pointer 1, entering the crate shows
        // pointer 2 only after the next frame, and releasing the up button hides it again.
        Assert.True(p1.activeSelf);
        Up(lv.player);
        Assert.False(p1.activeSelf);
        Enter(crate, lv.player);
        Assert.False(p2.activeSelf);
        Host.Frame();
        Assert.True(p2.activeSelf);
        Up(up);
        Assert.False(p2.activeSelf);
        Enter(crate, lv.player);
        // Level 1-3 guide: at the door the bell pointer shows and the slider pointer does not;
        // pressing the bell hides it; after the floor detector the slider pointer is hidden and
        // stays hidden after later taps.
        Enter(door, body);
        Host.Frame();
        Assert.False(p2.activeSelf || sp.activeSelf);
        Assert.True(bp.activeSelf);
        bell.SendMessage("OnMouseDown");
        Assert.False(bp.activeSelf);
        Enter(door, body);
        Host.Run(.16f);
        Assert.True(sp.activeSelf && !bp.activeSelf);
        Enter(floor, body);
        Assert.False(sp.activeSelf);
        Up(lv.player);
        Up(sl);
        Host.Run(.3f);
        Assert.False(sp.activeSelf);

        // Level 1-10 guide: entering the zone sets the finger's slide_right flag on the next
        // frame, and turning the dial hides the finger.
        Enter(zone, body);
        Host.Frame();
        Assert.True(fa.GetBool("slide_right"));
        Drag(t.roller, 0, 1);
        Assert.False(f.activeSelf);

        // After another scene loads, a broadcast message must log nothing, and no static event may
        // keep a handler whose object was destroyed.
        Load("Construction_3");
        ClearLog();
        EventDispatcherExt.Broadcast(new LevelMessageEvent { message = "player_bumps_into_crate" });
        Assert.DoesNotContain("Message event", Log);
        Assert.False(Dead<OnPointerClickEvent>() || Dead<LevelMessageEvent>() || Dead<OnStarPickedUpEvent>());
    }

    /// <summary>
    /// Reads the private static OnEvent through reflection; a handler is dead when its target is a
    /// Unity Object that compares equal to null, which the stub's == operator gives for a destroyed
    /// object.
    /// </summary>
    static bool Dead<T>()
    {
        var e = (System.Delegate)typeof(EventDispatcher<T>).GetField("OnEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return e != null && e.GetInvocationList().Any(d => d.Target is Object o && o == null);
    }

    [Fact]
    public void WalkerWalksItsPathAndGoesToTheTap()
    {
        // Added first because At converts through Camera.main.
        On(Add<Camera>("cam", null, "MainCamera"));
        var path = new PlayerPath();
        path.wayPointList.AddRange(new[] { Vector3.zero, new Vector3(2, 0), new Vector3(4, 0) });
        // A straight line of 41 points from x 0 to 4 in steps of 0.1, with waypoints at 0, 2 and
        // 4.
        for (int i = 0; i <= 40; i++) path.linePointList.Add(new Vector3(i * .1f, 0));
        var w = Add<WPPPlayer>("w");
        w.playerPath = path;
        var b = w.GetComponent<PlayerBehavior>();
        b.loopType = PlayerLoopType.Pingpong;
        w.transform.position = new Vector3(3, 3);
        On(w);
        Host.Frame();
        // Though placed at (3,3), after the first frame the walker stands on the path start and
        // faces right.
        Assert.Equal((1f, Vector3.zero), (w.transform.right.x, w.transform.position));
        Host.Run(.8f);
        // Within 0.8 s it reaches the last waypoint; with ping-pong looping the next frame turns
        // it to face left.
        Assert.Equal((1f, new Vector3(4, 0)), (w.transform.right.x, w.transform.position));
        Host.Frame();
        Assert.Equal(-1f, w.transform.right.x);
        // A mouse release at (1.02, 2) sends it to the nearest path point (1,0), where it goes
        // idle; the tap's height does not matter.
        At(1.02f, 2);
        Host.MouseButtonUp = true;
        Host.Run(1);
        Assert.Equal((PlayerState.Idle, new Vector3(1, 0)), (b.CurrentState, w.transform.position));
        At(3, -1);
        // An ended touch works the same way: the tap at (3,-1) takes it rightwards to (3,0); the
        // touch list is cleared after that one frame.
        Host.Touches.Add(new Touch { phase = TouchPhase.Ended, position = Input.mousePosition });
        Host.Frame();
        Host.Touches.Clear();
        Host.Run(1);
        Assert.Equal((1f, new Vector3(3, 0)), (w.transform.right.x, w.transform.position));
        // Setting Dead deactivates the walker, and setting Idle activates it again.
        b.CurrentState = PlayerState.Dead;
        Assert.False(w.gameObject.activeSelf);
        b.CurrentState = PlayerState.Idle;
        Assert.True(w.gameObject.activeSelf);
    }

    [Fact]
    public void CameraGlidesToItsZoneAndSceneryMoves()
    {
        // This culture writes decimals with a comma; the far layer's name carries 0.5, and the
        // layer must still end at -1.5, half of the camera's final x of -3.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        var cam = Add<Camera>("cam", null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.gameObject.AddComponent<JKParallax>();
        var car = Add<BoxCollider2D>("car", null, "Player");
        var fp = Add<FreeParallax>("fp");
        var fp2 = Add<FreeParallax>("fp2");
        var l = Make("l");
        fp2.Elements.Add(new FreeParallaxElement { SpeedRatio = 1, GameObjects = { l } });
        var z1 = Add<CameraMoveZone>("z1");
        z1.cameraNewPosition = new Vector2(4, 2);
        z1.parallax = fp;
        var z2 = Add<CameraMoveZone>("z2");
        z2.cameraNewPosition = new Vector2(-3, 1);
        var far = Make("bg JKPrllx_0.5");
        var cl = Add<CloudsMoving>("cl");
        cl.transform.position = new Vector3(-18.45f, 1);
        cl.speed = 5;
        var lb = Add<LighBlinker>("lb");
        var rays = lb.raysSprite = Make("rays");
        var gl = Add<SpriteRenderer>("gloom");
        lb.gloom = gl.gameObject;
        lb.noiseAudio = Audio("noise");
        var sp = Add<SetParticleSortingLayer>("sp");
        sp.gameObject.AddComponent<ParticleSystem>();
        var rn = sp.gameObject.AddComponent<ParticleSystemRenderer>();
        sp.sortingLayerName = "Front";
        var demo = Add<FreeParallaxDemo>("demo");
        demo.parallax = fp2;
        var cloud = Add<Rigidbody2D>("c");
        demo.cloud = cloud.gameObject;
        On(cam, car, fp, fp2, z1, z2, cl, lb, gl, lb.noiseAudio, sp, demo, cloud);
        On(l, far, rays);
        Host.Frame();
        // The first frame applies the sorting layer, gives the cloud a velocity of 0.1 along x,
        // and moves the clouds from -18.45 to 16.
        Assert.Equal("Front", rn.sortingLayerName);
        Assert.Equal(new Vector2(.1f, 0), cloud.velocity);
        Assert.Equal(new Vector3(16, 1), cl.transform.position);

        // Entering z1 starts the camera moving right; the left arrow sets the demo parallax speed
        // to 15 and the right arrow to -15, layer l with SpeedRatio 1 ends at x 0.3, and no key
        // gives speed 0.
        Enter(z1, car);
        Host.Keys.Add(KeyCode.LeftArrow);
        Host.Frame();
        Assert.True(fp.Speed > 0 && X(cam) > 0);
        Assert.Equal(15f, fp2.Speed);
        Host.Keys.Clear();
        Host.Keys.Add(KeyCode.RightArrow);
        Host.Frame();
        Assert.Equal(-15f, fp2.Speed);
        Assert.Equal(.3f, X(l.transform), 4);
        Host.Keys.Clear();
        Host.Frame();
        Assert.Equal(0f, fp2.Speed);
        Enter(z2, car);
        // Blinker timing: at 0.96 s the gloom alpha is 0.19 with the rays off; by 3.16 s the rays
        // are on at full alpha and noise has played twice, a third time 0.1 s later.
        Host.Run(.96f);
        Assert.True(gl.color.a == .19f && !rays.activeSelf);
        Host.Run(2.2f);
        Assert.True(rays.activeSelf && gl.color.a == 1);
        Assert.Equal(2, N("noise"));
        Host.Run(.1f);
        Assert.Equal(3, N("noise"));
        // Ten more seconds let the camera finish at z2's (-3, 1), keeping z at -10, and release
        // the static lock.
        Host.Run(10);
        Assert.Equal(new Vector3(-3, 1, -10), cam.transform.position);
        Assert.False(CameraMoveZone.locked);
        Assert.Equal(-1.5f, X(far.transform), 3);
    }
}
