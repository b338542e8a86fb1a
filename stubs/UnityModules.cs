// Stand-in for the Unity engine's (UnityEngine) services and built-in components that src/ calls:
// log, time, input, application, screen, PlayerPrefs, camera, physics bodies and colliders,
// animation, audio and the legacy particle emitter. Sounds and addresses are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Unity's deltaTime is read-only and set by the engine each frame, scaled by timeScale;
        /// here it is a writable field, and these lines never apply timeScale to it.
        /// </summary>
        public static float deltaTime = Engine.FRAME;
        public static float fixedDeltaTime = Engine.FRAME;
    }

    public static class Input
    {
        /// <summary>
        /// Unity throws an ArgumentException for a key name it does not know; this stub just
        /// returns false.
        /// </summary>
        public static bool GetKey(string name) { return Engine.keys.Contains(name); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void Quit() { Engine.quit = true; }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen size is read-only and comes from the display; here it is fixed at 960 by
        /// 640, and tk2dCamera.ScreenExtents takes its aspect ratio from it.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    /// <summary>
    /// Kept in memory, as Unity does between saves; Load and Save read and write the file that the
    /// start names. A missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static string file;

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }

        public static void Load(string path)
        {
            file = path;
            prefs.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t');
                if (part.Length != 3) continue;
                if (part[1] == "int") prefs[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
                else prefs[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in prefs)
                lines.Add(p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object c in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)c).tag == "MainCamera") return (Camera)c;
                return null;
            }
        }

        internal override string Show() { return "size " + orthographicSize; }
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        internal override string Show() { return "velocity " + velocity; }
    }

    /// <summary>Forces and torques change the velocities; there is no gravity or collision solving.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        // A body of unit mass and inertia, pushed for one fixed step.
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.fixedDeltaTime; }

        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime; }

        internal override string Show() { return "velocity " + velocity + " angular " + angularVelocity.ToString(CultureInfo.InvariantCulture); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D { }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class WheelJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;

        internal override string Show() { return "motor " + (useMotor ? motor.motorSpeed.ToString(CultureInfo.InvariantCulture) : "off"); }
    }

    /// <summary>A clip's length and its events (function name, time), sent to its own GameObject.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public List<KeyValuePair<string, float>> events = new List<KeyValuePair<string, float>>();

        public AnimationClip(string name, float length, string startEvent = null, string endEvent = null)
        {
            this.name = name;
            this.length = length;
            if (startEvent != null) events.Add(new KeyValuePair<string, float>(startEvent, 0f));
            if (endEvent != null) events.Add(new KeyValuePair<string, float>(endEvent, length));
        }
    }

    public class AnimationState
    {
        public float time;
        public float speed = 1f;
        internal AnimationClip clip;
        internal bool playing, fresh;

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }

        internal void Play()
        {
            playing = true;
            fresh = true;
        }

        /// <summary>
        /// Advances by deltaTime * speed, sends the events it passes (one at the start time on the
        /// first frame), and stops at the end (at 0 backwards), rewound to the beginning.
        /// </summary>
        internal void Advance(GameObject owner)
        {
            float from = time;
            time = Math.Max(0f, Math.Min(length, time + Time.deltaTime * speed));
            bool ended = speed >= 0 ? time >= length : time <= 0f;
            foreach (KeyValuePair<string, float> e in clip.events)
                if (fresh && e.Value == from || (speed >= 0 ? e.Value > from && e.Value <= time : e.Value < from && e.Value >= time))
                    Engine.Send(owner, e.Key);
            fresh = false;
            if (ended)
            {
                playing = false;
                time = 0f;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip) { states.Add(new AnimationState { clip = clip }); }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        /// <summary>Plays the default (first) clip from its current time.</summary>
        public bool Play() { return states.Count > 0 && Play(states[0].name); }

        public bool Play(string animation)
        {
            AnimationState state = states.Find(s => s.name == animation);
            // Unity's Play stops the other animations on the same layer by default; this stub
            // leaves them playing. Calling Play on a clip that is already playing keeps its time
            // but fires the event at that time again.
            state?.Play();
            return state != null;
        }

        internal override void Tick()
        {
            foreach (AnimationState state in states.ToArray())
                if (state.playing) state.Advance(gameObject);
        }

        internal override string Show()
        {
            AnimationState state = states.Find(s => s.playing);
            return state == null ? null : "playing " + state.name;
        }
    }

    /// <summary>Plays its clip once each time it is enabled; keeps the bools it is given.</summary>
    public class Animator : Behaviour
    {
        public AnimationClip clip;
        private AnimationState state;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Unity's Animator logs a warning for a parameter its controller lacks; this stub stores
        /// and returns any name.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        internal override void Enabled()
        {
            if (clip == null) return;
            state = new AnimationState { clip = clip };
            state.Play();
        }

        internal override void Tick()
        {
            if (state != null && state.playing) state.Advance(gameObject);
        }

        internal override string Show()
        {
            string shown = state != null && state.playing ? "playing " + clip.name : null;
            foreach (KeyValuePair<string, bool> b in bools) shown = (shown == null ? "" : shown + " ") + b.Key + "=" + b.Value;
            return shown;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        private bool playing;

        public void Play()
        {
            playing = true;
            Console.WriteLine("sound " + (clip == null ? "none" : clip.name) + " at " + volume.ToString(CultureInfo.InvariantCulture));
        }

        public void Stop() { playing = false; }

        /// <summary>
        /// Unity creates a temporary one-shot AudioSource at the given position; this stub ignores
        /// the position and only prints the clip name and volume.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.WriteLine("sound " + clip.name + " at " + volume.ToString(CultureInfo.InvariantCulture));
        }

        internal override string Show() { return "sound " + (clip == null ? "none" : clip.name) + (playing ? " playing" : " stopped"); }
    }

    public class EllipsoidParticleEmitter : Behaviour
    {
        public bool emit;
        public Vector3 worldVelocity;

        internal override string Show() { return "emit " + emit + (emit ? " velocity " + worldVelocity : ""); }
    }
}
