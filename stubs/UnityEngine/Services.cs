// Stand-in for the game engine's services that the scripts in src/ call: time, saved prefs, scene
// loading, logging, input and the device. There is no browser and no device here, so OpenURL and
// the activity indicator print what they were asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> Values = new SortedDictionary<string, object>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static string loadedLevelName;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(string name)
        {
            Engine.Load(name);
            loadedLevelName = name;
        }

        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum AndroidActivityIndicatorStyle { Small, InversedLarge }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) =>
            Console.WriteLine("activity indicator style " + style);

        public static void StartActivityIndicator() => Console.WriteLine("activity indicator started");
    }

    public static class Screen
    {
        public static bool lockCursor;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The key the start pressed, and the key that is down during the current frame.</summary>
        public static KeyCode? pressed, down;

        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }
}

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
