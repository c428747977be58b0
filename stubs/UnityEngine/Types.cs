// Stand-in for the Unity engine, a host that is not rebuilt here: the value types, services and
// components that the scripts in src/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(half));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
    }

    public static class Time
    {
        /// <summary>The frame's time in seconds, already scaled by timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>The console of the editor: standard error here, so the player's output stays plain.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("log: " + message);
        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("exception: " + exception);
    }

    /// <summary>Saved data, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Say("quit");
            Engine.Quit = true;
        }

        /// <summary>
        /// Only passes "open " and the address to Engine.Say; Unity's OpenURL hands the address to
        /// the system to open.
        /// </summary>
        public static void OpenURL(string url) => Engine.Say("open " + url);
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Only passes a line to Engine.Say; Unity's SetQualityLevel switches the active quality
        /// settings.
        /// </summary>
        public static void SetQualityLevel(int index)
        {
            Engine.Say("quality level " + index);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        /// <summary>How many times Play was called.</summary>
        public int plays;
        /// <summary>
        /// No clip plays: Play only sets isPlaying and counts the call, and isPlaying stays true
        /// until Stop. Unity's AudioSource plays its clip and clears isPlaying when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; plays++; }
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }

    public class SkinnedMeshRenderer : Behaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
