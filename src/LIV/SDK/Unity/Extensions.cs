/*
 * Extension methods that read the rotation and the translation out of a 4x4 transform matrix, plus
 * a field attribute that holds a help string.
 */
using UnityEngine;
using System;

namespace LIV.SDK.Unity
{
    public static class Extensions
    {
        /// <summary>
        /// Returns the size of sizeval with the sign of signval; Mathf.Sign gives 1 for zero, so a
        /// zero signval yields a positive result.
        /// </summary>
        static float _copysign(float sizeval, float signval)
        {
            return Mathf.Sign(signval) == 1 ? Mathf.Abs(sizeval) : -Mathf.Abs(sizeval);
        }

        public static Quaternion GetRotation(this Matrix4x4 matrix)
        {
            Quaternion q = new Quaternion();
            // Each magnitude comes from a sum of diagonal terms, clamped at zero so rounding never
            // feeds Sqrt a negative; identity gives w = sqrt(4)/2 = 1 and x = y = z = 0.
            q.w = Mathf.Sqrt(Mathf.Max(0, 1 + matrix.m00 + matrix.m11 + matrix.m22)) / 2;
            q.x = Mathf.Sqrt(Mathf.Max(0, 1 + matrix.m00 - matrix.m11 - matrix.m22)) / 2;
            q.y = Mathf.Sqrt(Mathf.Max(0, 1 - matrix.m00 + matrix.m11 - matrix.m22)) / 2;
            q.z = Mathf.Sqrt(Mathf.Max(0, 1 - matrix.m00 - matrix.m11 + matrix.m22)) / 2;
            // The square roots lose the sign, so x, y and z take it from the off-diagonal
            // differences.
            q.x = _copysign(q.x, matrix.m21 - matrix.m12);
            q.y = _copysign(q.y, matrix.m02 - matrix.m20);
            q.z = _copysign(q.z, matrix.m10 - matrix.m01);
            return q;
        }

        /// <summary>
        /// The translation sits in the last column (m03, m13, m23).
        /// </summary>
        public static Vector3 GetPosition(this Matrix4x4 matrix)
        {
            var x = matrix.m03;
            var y = matrix.m13;
            var z = matrix.m23;

            return new Vector3(x, y, z);
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public class HelpAttribute : PropertyAttribute
    {
        public readonly string text;

        public HelpAttribute(string text)
        {
            this.text = text;
        }
    }
}
