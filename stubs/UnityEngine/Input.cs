// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode. There is no pointer,
// touch screen or keyboard: nothing is pressed unless the host hands a key in (keyUp), and the
// mouse stays at the screen origin.
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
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
