// Stand-in for the engine's Input: keys, mouse buttons and mouse movement, fed by the host one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static Vector2 _mouseDelta;

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>
        /// Only the two mouse axes exist in this stub. The engine reads its axes from the project's
        /// input settings, so names such as "Horizontal" that work there throw here.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X":
                    return _mouseDelta.x;
                case "Mouse Y":
                    return _mouseDelta.y;
                default:
                    throw new UnityException("Input Axis " + axisName + " is not setup.");
            }
        }

        /// <summary>host-facing: the key (or mouse button) goes down or up from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && _held.Add(key))
            {
                _down.Add(key);
            }
            else if (!pressed && _held.Remove(key))
            {
                _up.Add(key);
            }
        }

        /// <summary>host-facing: the mouse moves this much during the next frame.</summary>
        public static void MoveMouse(float x, float y)
        {
            _mouseDelta += new Vector2(x, y);
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
            _mouseDelta = Vector2.zero;
        }

        internal static void Reset()
        {
            _held.Clear();
            EndFrame();
        }
    }
}
