/*
 * Extensions that rotate 2D vectors counter-clockwise by degrees, around the origin or around a
 * pivot, and widen a Vector2 to a Vector3 with z set to 0.
 */
using UnityEngine;

namespace BELTELIO
{
    public static class VectorExts
    {
        /// <summary>
        /// 绕原点旋转(角度)/
        /// </summary>
        public static Vector2 Rotate(this Vector2 v, float degrees)
        {
            float rad = degrees * Mathf.Deg2Rad;
            float sin = Mathf.Sin(rad), cos = Mathf.Cos(rad);
            // This is the standard rotation matrix. (1, 0) rotated by 90 gives about (0, 1).
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }

        /// <summary>
        /// 绕pivot旋转(角度)/
        /// </summary>
        public static Vector2 Rotate(this Vector2 point, float degrees, Vector2 pivot)
        {
            // Moves the pivot to the origin, rotates, and moves back. (2, 0) turned 90 degrees
            // about (1, 0) gives about (1, 1).
            return pivot + (point - pivot).Rotate(degrees);
        }

        public static Vector3 ConvertToVector3(this Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }
}
