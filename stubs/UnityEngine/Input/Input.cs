// Stand-in for UnityEngine: Input, the mouse and touches as the host sets them, read per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host sets the mouse and the fingers on the screen at any time; the player loop calls
    /// <see cref="NewFrame"/> at the start of each frame, which turns them into this frame's state:
    /// the mouse button's down/up edges and each touch's phase and movement since the last frame.
    /// </summary>
    public static class Input
    {
        // mouse (left button only), as set by the host
        private static Vector2 s_HostMousePosition;
        private static bool s_HostMousePressed;
        private static bool s_PendingDown, s_PendingUp;
        // this frame's mouse state
        private static bool s_MouseHeld, s_MouseDown, s_MouseUp;
        private static Vector2 s_MousePosition;

        // fingers as set by the host, and as held during the last frame (id -> position)
        private static Touch[] s_HostTouches = Array.Empty<Touch>();
        private static readonly Dictionary<int, Vector2> s_HeldFingers = new Dictionary<int, Vector2>();
        private static Touch[] s_Touches = Array.Empty<Touch>();

        private static bool s_ResetThisFrame;

        /// <summary>Host: the pointer position (pixels) and whether the left button is held.</summary>
        internal static void SetMouseState(Vector2 position, bool pressed)
        {
            s_HostMousePosition = position;
            if (pressed && !s_HostMousePressed) s_PendingDown = true;
            if (!pressed && s_HostMousePressed) s_PendingUp = true;
            s_HostMousePressed = pressed;
        }

        /// <summary>
        /// Host: the fingers now on the screen, by fingerId and position. Their phase and delta are
        /// worked out each frame (Began, then Moved or Stationary); a finger no longer given is reported
        /// Ended for one frame. A touch given as Ended or Canceled is reported so for one frame and lifted.
        /// </summary>
        internal static void SetTouches(Touch[] touches)
        {
            s_HostTouches = touches != null ? (Touch[])touches.Clone() : Array.Empty<Touch>();
        }

        /// <summary>Player loop: builds this frame's input from what the host set.</summary>
        internal static void NewFrame()
        {
            s_ResetThisFrame = false;

            s_MouseDown = s_PendingDown;
            s_MouseUp = s_PendingUp;
            s_PendingDown = s_PendingUp = false;
            s_MouseHeld = s_HostMousePressed;
            s_MousePosition = s_HostMousePosition;

            var frame = new List<Touch>();
            var seen = new HashSet<int>();
            var remaining = new List<Touch>();
            foreach (Touch given in s_HostTouches)
            {
                if (!seen.Add(given.fingerId)) continue;
                bool wasHeld = s_HeldFingers.TryGetValue(given.fingerId, out Vector2 last);
                Touch t = given;
                t.deltaPosition = wasHeld ? given.position - last : Vector2.zero;
                if (given.phase == TouchPhase.Ended || given.phase == TouchPhase.Canceled)
                {
                    s_HeldFingers.Remove(given.fingerId);
                }
                else
                {
                    t.phase = !wasHeld ? TouchPhase.Began : t.deltaPosition != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
                    s_HeldFingers[given.fingerId] = given.position;
                    remaining.Add(given);
                }
                frame.Add(t);
            }
            foreach (KeyValuePair<int, Vector2> held in new List<KeyValuePair<int, Vector2>>(s_HeldFingers))
            {
                if (seen.Contains(held.Key)) continue;
                frame.Add(new Touch { fingerId = held.Key, position = held.Value, deltaPosition = Vector2.zero, phase = TouchPhase.Ended });
                s_HeldFingers.Remove(held.Key);
            }
            s_HostTouches = remaining.ToArray();
            s_Touches = frame.ToArray();
        }

        /// <summary>Host reset: no button held, no finger on the screen.</summary>
        internal static void ResetState()
        {
            s_HostMousePosition = s_MousePosition = Vector2.zero;
            s_HostMousePressed = s_PendingDown = s_PendingUp = false;
            s_MouseHeld = s_MouseDown = s_MouseUp = false;
            s_HostTouches = Array.Empty<Touch>();
            s_Touches = Array.Empty<Touch>();
            s_HeldFingers.Clear();
            s_ResetThisFrame = false;
        }

        /// <summary>The pointer position in pixels (z = 0).</summary>
        public static Vector3 mousePosition => s_MousePosition;

        /// <summary>Held this frame (only button 0, the left button, is ever pressed here).</summary>
        public static bool GetMouseButton(int button) => button == 0 && s_MouseHeld && !s_ResetThisFrame;

        /// <summary>Pressed since the last frame.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown && !s_ResetThisFrame;

        /// <summary>Released since the last frame.</summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp && !s_ResetThisFrame;

        public static int touchCount => s_Touches.Length;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        /// <summary>Buttons read as released until the next frame.</summary>
        public static void ResetInputAxes() => s_ResetThisFrame = true;
    }
}
