// Stand-in for the Unity engine's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Acos(float f)
        {
            return (float)Math.Acos(f);
        }
    }
}
