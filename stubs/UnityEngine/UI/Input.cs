// Stand-in for Unity's Input, KeyCode and Touch: the state the host's input (HostInput) feeds frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keys the sources ask about (values as Unity numbers them).</summary>
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        A = 97,
        B = 98,
        P = 112,
        S = 115,
        T = 116,
        Z = 122,
        KeypadMinus = 269,
        KeypadPlus = 270,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>
    /// Mouse, touch and keys as the host sets them. The host is the editor: the mouse gives no touches
    /// (touchCount is 0), as on a desktop.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly bool[] s_Button = new bool[3];
        private static readonly bool[] s_ButtonDown = new bool[3];
        private static readonly bool[] s_ButtonUp = new bool[3];
        private static readonly List<Touch> s_Touches = new List<Touch>();
        private static Vector2 s_MouseDelta;

        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < s_Button.Length && s_Button[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < s_ButtonDown.Length && s_ButtonDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < s_ButtonUp.Length && s_ButtonUp[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        /// <summary>"Mouse X"/"Mouse Y": this frame's mouse movement in pixels times 0.1; other axes are 0.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X":
                    return s_MouseDelta.x * 0.1f;
                case "Mouse Y":
                    return s_MouseDelta.y * 0.1f;
                default:
                    return 0f;
            }
        }

        /// <summary>Host: a mouse button goes down or up this frame.</summary>
        internal static void SetButton(int button, bool pressed)
        {
            if (s_Button[button] == pressed)
            {
                return;
            }
            s_Button[button] = pressed;
            if (pressed)
            {
                s_ButtonDown[button] = true;
            }
            else
            {
                s_ButtonUp[button] = true;
            }
        }

        /// <summary>Host: the mouse moves to a screen position this frame.</summary>
        internal static void MoveMouse(Vector2 position)
        {
            Vector3 old = mousePosition;
            s_MouseDelta += new Vector2(position.x - old.x, position.y - old.y);
            mousePosition = new Vector3(position.x, position.y, 0f);
        }

        /// <summary>Host: the pointer is put at a screen position without moving across (no axis movement).</summary>
        internal static void WarpMouse(Vector2 position)
        {
            mousePosition = new Vector3(position.x, position.y, 0f);
        }

        /// <summary>Host: a key goes down or up this frame.</summary>
        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_Held.Add(key))
            {
                s_Down.Add(key);
            }
            if (!pressed)
            {
                s_Held.Remove(key);
            }
        }

        /// <summary>Host: a frame has run; the one-frame states (down, up, movement) end.</summary>
        internal static void EndFrame()
        {
            s_Down.Clear();
            for (int i = 0; i < s_ButtonDown.Length; i++)
            {
                s_ButtonDown[i] = false;
                s_ButtonUp[i] = false;
            }
            s_MouseDelta = Vector2.zero;
        }
    }
}
