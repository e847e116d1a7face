// Stand-in for the Unity engine's runtime services (Time, Application, Input, coroutine yields, Screen, Debug,
// Handheld, Resources) and attributes: what the scripts call, driven by Host on simulated time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Simulated engine services the scripts call, with Host setting the Time values and the
    /// loading state.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal object wait;
        internal int readyFrame;
        internal float readyTime;
        internal bool done;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get { return Host.loadedLevelName; } }
        public static bool isLoadingLevel { get { return Host.pendingLoad != null || Host.asyncLoads.Count > 0; } }
        public static NetworkReachability internetReachability { get { return Host.reachability; } }
        public static string persistentDataPath { get { return Host.dataPath; } }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLoad = name; }
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Host.scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded.");
            else LoadLevel(Host.scenes[index]);
        }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name };
            Host.asyncLoads.Add(op);
            return op;
        }
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Prints and sets Host.quitRequested instead of closing the application as Unity does.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Host.quitRequested = true;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public sealed class Gyroscope
    {
        public Quaternion attitude { get { return Host.gyroAttitude; } }
    }

    public static class Input
    {
        public static Touch[] touches { get { return (Touch[])Host.touches.Clone(); } }
        public static int touchCount { get { return Host.touches.Length; } }
        public static readonly Gyroscope gyro = new Gyroscope();
    }

    public static class Screen
    {
        public static int width { get { return Host.screenWidth; } }
        public static int height { get { return Host.screenHeight; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void StartActivityIndicator() { Console.WriteLine("[activity indicator shown]"); }
        public static void StopActivityIndicator() { Console.WriteLine("[activity indicator hidden]"); }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Console.WriteLine("[activity indicator style " + style + "]"); }
    }

    public static class Resources
    {
        /// <summary>
        /// Returns an operation that is already done with progress 1, unlike Unity, where unloading
        /// finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1, isDone = true }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
