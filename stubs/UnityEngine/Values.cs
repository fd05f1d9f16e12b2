// Stand-in for the Unity engine: vectors, rotations, input, time and the engine's services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }
    }

    //a positive angle about up turns +z toward +x
    public struct Quaternion
    {
        private Vector3 axis;
        private float w;

        public static Quaternion identity => new() { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new() { axis = axis * MathF.Sin(angle * MathF.PI / 360), w = MathF.Cos(angle * MathF.PI / 360) };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var t = Vector3.Cross(q.axis, v) * 2;
            return v + t * q.w + Vector3.Cross(q.axis, t);
        }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Escape, LeftShift, RightShift, Mouse0, Mouse1 }

    public static class Input
    {
        //set by the host before each frame
        public static readonly HashSet<KeyCode> held = new();
        internal static HashSet<KeyCode> before = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);

        /// <summary>
        /// Each axis jumps straight to -1, 0 or 1, with none of the smoothing that Unity's input
        /// manager applies by default.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        private static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        internal static bool fixedStep;
        /// <summary>
        /// Every frame is a fixed 0.02 s, scaled outside FixedUpdate, where Unity uses the measured
        /// frame time.
        /// </summary>
        public static float deltaTime => fixedStep ? 0.02f : 0.02f * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        //the host ends when it is set
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    public static class Resources
    {
        //registered by the host
        public static readonly Dictionary<string, Object> assets = new();
        public static Object Load(string path) => assets.GetValueOrDefault(path);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //the build settings, registered by the host: each scene builds the objects it puts in play
        public static readonly Dictionary<string, Func<GameObject[]>> buildSettings = new();

        public static void LoadScene(string sceneName)
        {
            if (buildSettings.ContainsKey(sceneName)) Engine.loading = sceneName;
            else Debug.Log($"Scene '{sceneName}' is not in the build settings");
        }
    }
}
