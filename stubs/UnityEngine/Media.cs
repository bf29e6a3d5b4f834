// Stand-in for the Unity engine: sound, drawing, animation, cameras, screen and GUI as plain values; no output device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; the length, channels, frequency and stream arguments are ignored,
        /// while in Unity the clip holds that many samples.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip _clip;
        public AudioClip clip { get { return _clip; } set { if (value != _clip) isPlaying = false; _clip = value; } }
        public bool mute, playOnAwake = true, loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        void Sound(AudioClip c) { Console.WriteLine("sound " + name + ": " + (c == null ? "none" : c.name)); }
        public void Play() { Sound(clip); isPlaying = true; }
        /// <summary>
        /// The delay is ignored and play starts at once, while Unity first waits that many samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { Sound(c); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }
        /// <summary>
        /// The pivot is ignored, so the bounds are always centred on zero; in Unity they shift with
        /// the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { name = texture.name, bounds = new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)) };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds
        {
            get { return new Bounds(transform.position, sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale)); }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();
        string state;
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { bool v; return values.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { values[name] = true; }
        /// <summary>
        /// The state changes only through Play, and values set by SetBool or SetTrigger never move
        /// it, unlike the transitions of Unity's controller.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        public void Stop() { state = null; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get { return Object.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public class Canvas : Behaviour { }

    public static class GUI
    {
        public static void Label(Rect position, string text) { Console.WriteLine("GUI label " + position + ": " + text); }
    }

    public static class GUILayout
    {
        public static void Box(string text) { Console.WriteLine("GUI box: " + text); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { Console.WriteLine("snapshot " + name + " in " + timeToReach + " s"); }
    }
}
