// Stand-in for Unity's keyboard input, time, random numbers and log; the start program feeds the keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        W, A, S, D,
        I, J, K, L,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        Keypad4, Keypad5, Keypad6, Keypad8
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool pressedThisFrame;

        /// <summary>
        /// Sets the keys held in the next frames; when pressed, they went down at the next frame.
        /// </summary>
        public static void Feed(IEnumerable<KeyCode> keys, bool pressed)
        {
            held = new HashSet<KeyCode>(keys);
            pressedThisFrame = pressed;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedThisFrame && held.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The maximum is left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
