// A plain stand-in for the Unity engine: time, the keyboard and mouse, key events and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // A key is down in the frame it is pressed and let go in the next.
    public static class Input
    {
        internal static List<KeyCode> pressed = new List<KeyCode>(), released = new List<KeyCode>();
        static List<KeyCode> next = new List<KeyCode>();
        static bool click, clickNext;

        public static Vector3 mousePosition { get; set; }
        public static bool anyKey => pressed.Count > 0;
        public static bool anyKeyDown => pressed.Count > 0;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;

        // For the host: a key pressed in the next frame.
        public static void PressKey(KeyCode key) => next.Add(key);

        // For the host: a left click in the next frame.
        public static void Click() => clickNext = true;

        internal static void NextFrame()
        {
            released = pressed;
            pressed = next;
            next = new List<KeyCode>();
            click = clickNext;
            clickNext = false;
        }

        internal static void Reset()
        {
            pressed.Clear();
            released.Clear();
            next.Clear();
            click = clickNext = false;
            mousePosition = default;
        }
    }

    public enum KeyCode
    {
        Backspace, Tab, Return, Escape, Space, Quote, Comma, Minus, Period, Slash,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon, Semicolon, Equals, LeftBracket, Backslash, RightBracket, BackQuote,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        CapsLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightApple, RightCommand, LeftApple, LeftCommand, Menu
    }

    public enum EventType { KeyDown, KeyUp }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; }
        public KeyCode keyCode { get; }

        internal Event(EventType type, KeyCode keyCode)
        {
            this.type = type;
            this.keyCode = keyCode;
        }
    }

    // Standard output is the host's; the log goes to standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
