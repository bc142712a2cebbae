/*
 * Stand-in for the Unity engine's plain types, assets and components that the game calls: time,
 * maths, logging, the device, Resources, sound, animation, cameras and forms. Only the members the
 * game uses are here; what shows on screen is printed as one console line per change.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        internal static float time;
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// This stub uses a fixed tolerance of 1E-06, unlike Unity, which scales the tolerance with
        /// the size of the larger operand, so large nearly equal values compare as unequal here.
        /// </summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < 1E-06f;
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            Engine.Print("ERROR: " + message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// This is a plain field that has no effect on the device, unlike Unity, where setting it
        /// keeps the screen awake.
        /// </summary>
        public static int sleepTimeout;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The device's connection: the start's network command and tests set it.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            Engine.Quit = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>
        /// Values are held only in memory for this run, unlike Unity, which saves player
        /// preferences to persistent storage.
        /// </summary>
        public static void SetString(string key, string value)
        {
            strings[key] = value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Loads assets from the Resources folder beside the build: .png as a Sprite, .wav as an
    /// AudioClip and any other file as a TextAsset.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
                return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(files[0]))
            {
                case ".png":
                    // This Sprite carries only its name and no image data, unlike Unity's, which
                    // holds a texture.
                    return new Sprite { name = name };
                case ".wav":
                    byte[] wave = File.ReadAllBytes(files[0]);
                    return new AudioClip(name, BitConverter.ToInt32(wave, 40) / (float)BitConverter.ToInt32(wave, 28));
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(files[0]) };
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float endTime;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying
        {
            get { return playing && (loop || Time.time < endTime); }
        }

        public void Play()
        {
            playing = true;
            endTime = Time.time + (clip ? clip.length : 0f);
            Engine.Print(name + " plays " + clip);
        }

        public void Pause()
        {
            if (isPlaying)
                Engine.Print(name + " paused");
            playing = false;
        }

        public void Stop()
        {
            if (isPlaying)
                Engine.Print(name + " stopped");
            playing = false;
        }
    }

    public class Animator : Behaviour
    {
        string lastTrigger;

        public void SetTrigger(string name)
        {
            if (name != lastTrigger)
                Engine.Print(this.name + " animates " + name);
            lastTrigger = name;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class CanvasGroup : Component
    {
        float alphaValue = 1f;

        public bool blocksRaycasts = true;

        public float alpha
        {
            get { return alphaValue; }
            set
            {
                if (Mathf.Approximately(value, 1f) && !Mathf.Approximately(alphaValue, 1f))
                    Engine.Print(name + " shown");
                else if (Mathf.Approximately(value, 0f) && !Mathf.Approximately(alphaValue, 0f))
                    Engine.Print(name + " hidden");
                alphaValue = value;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A form whose fields are sent url-encoded; a number is sent as its digits.</summary>
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}
