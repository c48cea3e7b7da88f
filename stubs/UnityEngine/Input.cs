// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode. There is no touch screen,
// keyboard or mouse: the host moves the mouse pointer (mousePosition) and hands in its left button's
// press or release (mouseDown, mouseUp) and a key (keyUp) for one frame; the pointer starts at the
// screen origin and nothing is pressed unless the host says so.
using System;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>The pointer on the screen, in pixels; the host moves it.</summary>
        public static Vector3 mousePosition = Vector3.zero;

        /// <summary>The left button went down (mouseDown) or up (mouseUp) in this frame; the host sets it for one frame.</summary>
        public static bool mouseDown = false;
        public static bool mouseUp = false;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        /// <summary>
        /// The key released in this frame: the host hands a key press in by setting it for one
        /// frame. None (the default): no key.
        /// </summary>
        public static KeyCode keyUp = KeyCode.None;

        public static bool GetKeyUp(KeyCode key)
        {
            return key != KeyCode.None && key == keyUp;
        }
    }

    public struct Touch
    {
        public TouchPhase phase { get; }

        public Vector2 position { get; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
