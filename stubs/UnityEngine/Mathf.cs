// Stand-in for Unity's UnityEngine.Mathf: the float helpers the game calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        /// <summary>Goes 0..length..0 as t grows.</summary>
        public static float PingPong(float t, float length)
        {
            if (length == 0f)
            {
                return 0f;
            }
            float fCycle = t - (float)Math.Floor(t / (length * 2f)) * length * 2f;
            return length - Math.Abs(fCycle - length);
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }
    }
}
