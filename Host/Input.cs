// Stands in for the player's hand on Unity's player and for NGUI's UICamera, which hands input in
// during a frame: each line "object method [arg]" reaches the object's components as an NGUI button
// message (UICamera.Notify) or an animation event would (a call with several int arguments, as
// the engine's drag makes one, goes straight to the method); a line naming a key (Escape, Android's back
// key) presses and releases it in that frame. NGUI's pointer events move the engine's pointer as
// the player's hand would: "object OnPress true" presses the left button over the object (NGUI's
// hovered object from then on), "object OnPress false" releases it, "object OnDrag x,y" moves the
// pointer by (x, y) pixels. One line per frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Input
    {
        static readonly Queue<string> s_lines = new Queue<string>();

        /// <summary>
        /// Queues a line for the next frame (any thread). The object is found by name or path
        /// ("LoadUI/Login/UserId"); the argument is converted to the type the method takes (int,
        /// float, bool, string, a drag's delta "x,y", or a point "x,y,z" as a ground tap's raycast hit
        /// gives it; an object parameter takes an int when the text is one, as an NGUI radio group hands
        /// its index).
        /// </summary>
        public static void Deliver(string line)
        {
            lock (s_lines)
            {
                s_lines.Enqueue(line);
            }
        }

        /// <summary>The component that hands the lines in, first in each frame (Scene.Build adds it).</summary>
        public sealed class Pump : MonoBehaviour
        {
            void Update()
            {
                string line = null;
                lock (s_lines)
                {
                    if (s_lines.Count > 0)
                    {
                        line = s_lines.Dequeue();
                    }
                }
                if (line != null)
                {
                    Hand(line);
                }
            }

            void LateUpdate()
            {
                UnityEngine.Input.keyUp = KeyCode.None;
                UnityEngine.Input.mouseDown = false;
                UnityEngine.Input.mouseUp = false;
            }
        }

        static void Hand(string line)
        {
            string[] parts = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            KeyCode key;
            if (parts.Length == 1 && Enum.TryParse(parts[0], out key) && key.ToString() == parts[0])
            {
                UnityEngine.Input.keyUp = key;
                return;
            }
            if (parts.Length < 2)
            {
                return;
            }
            GameObject go = GameObject.Find(parts[0]);
            if (go == null)
            {
                Debug.Log("Host: no active object " + parts[0]);
                return;
            }
            if (parts.Length > 2 && parts[2].Contains(" ") && Call(go, parts[1], parts[2].Split(' ')))
            {
                return;
            }
            object arg = parts.Length > 2 ? Arg(go, parts[1], parts[2]) : null;
            if (parts[1] == "OnPress" && arg is bool)
            {
                UICamera.hoveredObject = go;
                UnityEngine.Input.mouseDown = (bool)arg;
                UnityEngine.Input.mouseUp = !(bool)arg;
            }
            else if (parts[1] == "OnDrag" && arg is Vector2)
            {
                Vector2 delta = (Vector2)arg;
                UnityEngine.Input.mousePosition += new Vector3(delta.x, delta.y, 0f);
            }
            UICamera.Notify(go, parts[1], arg);
        }

        // A call the engine makes with several arguments (a drag that ends on a map cell calls
        // BaseBuild.SendMoveMsg(x, y)): the method of that many parameters on the object's
        // components, each argument read as its parameter's type. False when there is none.
        static bool Call(GameObject go, string method, string[] args)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                MethodInfo mi = mb.gameObject != go ? null : mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    Array.ConvertAll(args, a => typeof(int)), null);
                if (mi != null)
                {
                    mi.Invoke(mb, Array.ConvertAll(args, a => (object)int.Parse(a, CultureInfo.InvariantCulture)));
                    return true;
                }
            }
            return false;
        }

        // NGUI's OnPress and OnDrag carry a bool and a delta even to receivers that take none.
        static object Arg(GameObject go, string method, string text)
        {
            Type type = method == "OnPress" ? typeof(bool) : (method == "OnDrag" ? typeof(Vector2) : typeof(string));
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                for (Type t = mb.GetType(); mb.gameObject == go && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name == method && mi.GetParameters().Length == 1)
                        {
                            type = mi.GetParameters()[0].ParameterType;
                        }
                    }
                }
            }
            int i;
            float f;
            bool b;
            if ((type == typeof(int) || type == typeof(object)) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                return i;
            }
            long l;
            if (type == typeof(long) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            {
                return f;
            }
            if (type == typeof(bool) && bool.TryParse(text, out b))
            {
                return b;
            }
            string[] xyz = text.Split(',');
            if (type == typeof(Vector2) && xyz.Length == 2)
            {
                return new Vector2(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture));
            }
            if (type == typeof(Vector3) && xyz.Length == 3)
            {
                return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
            }
            return text;
        }
    }
}
