// Stand-in for the Unity engine, not the engine: time, input, settings, logging and the components
// that the game's scripts call. It draws nothing, runs no physics and plays no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        // Scaled time since the host started, which WaitForSeconds and Invoke count.
        internal static double now;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        // For the host: the key counts as released during the next frame.
        public static void ReleaseKey(KeyCode key) => released.Add(key);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Set by the host.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// In memory: a later scene of the same run reads back what an earlier one saved.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float number ? number : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Collider : Component { }

    public struct WheelHit { }

    public class WheelCollider : Collider
    {
        // Set by the host: whether the wheel touches the ground.
        public bool isGrounded;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return isGrounded;
        }
    }

    public class Sprite : Object { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // For the host: forgets the objects of the last scene; the host then builds the new one.
        public static void LoadScene(string sceneName)
        {
            FrameLoop.objects.Clear();
            FrameLoop.behaviours.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
