/*
 * Extension methods that build a Vector2 or a Color from the first two or four elements of a float
 * array; shorter arrays throw.
 */
using UnityEngine;

namespace Norvelix
{
    public static class FloatExt
    {
        public static Vector2 ToVector2(this float[] self)
        {
            return new Vector2(self[0], self[1]);
        }

        public static Color ToColor(this float[] f)
        {
            return new Color(f[0], f[1], f[2], f[3]);
        }
    }
}
