// Stand-in for the Unity engine: time, input, the screen and the application. Input is the state
// the host sets in Engine.axes and Engine.held for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return,
        M,
        LeftShift,
        LeftAlt,
        Mouse0,
        Mouse1
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime is always the host's fixed step, 1/60 s unless changed, where Unity measures
        /// the real time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.step; } }
    }

    public static class Input
    {
        /// <summary>
        /// The keys and buttons that became held this frame.
        /// </summary>
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            pressed = new HashSet<KeyCode>(Engine.held);
            pressed.ExceptWith(heldBefore);
            heldBefore = new HashSet<KeyCode>(Engine.held);
        }

        public static float GetAxis(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out float value) ? value : 0.0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a fixed 1024 by 768 that GUI rects are measured against, where Unity
        /// reports the real window size.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
        static bool full;
        static bool cursor = true;

        public static bool fullScreen
        {
            get { return full; }
            set { full = value; Engine.log.Add("full screen " + (value ? "on" : "off")); }
        }

        public static bool showCursor
        {
            get { return cursor; }
            set { cursor = value; Engine.log.Add("cursor " + (value ? "shown" : "hidden")); }
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Ask(index);
        }

        public static void LoadLevel(string name)
        {
            Ask(name);
        }

        static void Ask(object level)
        {
            Engine.levelAsked = level;
            Engine.log.Add("level " + level + " asked for");
        }

        public static void Quit()
        {
            Engine.quitAsked = true;
            Engine.log.Add("quit");
        }
    }
}
