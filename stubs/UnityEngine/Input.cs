// Stand-in for Unity's engine, not Unity's code: input fed by the host, the display, time and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Return, Escape, Tab, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    /// <summary>Key and virtual button names held this frame and axis values, as the host feeds them.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Next(IEnumerable<string> names, IDictionary<string, float> values)
        {
            heldBefore = held;
            held = new HashSet<string>(names);
            axes = new Dictionary<string, float>(values);
        }

        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);

        /// <summary>The cursor is locked, so it stays at the centre of the screen.</summary>
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public struct RefreshRate
    {
        public double value;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;

        public RefreshRate refreshRateRatio => new RefreshRate { value = refreshRate };
    }

    /// <summary>The display the host sets up.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions { get; set; } = new Resolution[0];
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    /// <summary>One line on standard output with the frame number.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[frame {Engine.frame}] {message}");
        public static void LogWarning(object message) => Log("warning: " + message);
        public static void LogError(object message) => Log("error: " + message);
    }
}
