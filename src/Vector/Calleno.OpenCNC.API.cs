/*
 * A single-precision 3D vector with length, normalisation, dot and cross products, scaling,
 * division, addition and subtraction. Each operator builds a new Vector3 and leaves its operands
 * unchanged.
 */
using System;

namespace Calleno.OpenCNC.Vector
{
    public struct Vector3
    {
        public Vector3(float x, float y, float z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public Vector3 Normalize()
        {
            // Divides each component by Length. For example, (3,4,0) has length 5 and becomes
            // (0.6,0.8,0). A zero vector gives 0/0, which is NaN in float arithmetic.
            Vector3 vec = this / Length;
            return vec;
        }

        public float Length
        {
            // The length is computed in double through Math.Pow and Math.Sqrt, then cast back to
            // float.
            get
            {
                // 使用 Pow 方法对數进行乘方運算
                return (float)Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2) + Math.Pow(Z, 2));
            }
        }

        public float dot(Vector3 vec1)
        {
            float val = X * vec1.X + Y * vec1.Y + Z * vec1.Z;
            return val;
        }

        /// <summary>
        /// Multiplying two vectors gives the cross product, not a component-wise product. For
        /// example, (1,0,0)*(0,1,0) = (0,0,1).
        /// </summary>
        public static Vector3 operator *(Vector3 A, Vector3 B)
        {
            Vector3 vec;
            vec.X = A.Y * B.Z - A.Z * B.Y;
            vec.Y = A.Z * B.X - A.X * B.Z;
            vec.Z = A.X * B.Y - A.Y * B.X;
            return vec;
        }

        //multiples乘上(Vector) 
        public static Vector3 operator *(float multiples, Vector3 A)
        {
            // Only the scalar-on-the-left form is defined here.
            Vector3 vec;
            vec.X = A.X * multiples;
            vec.Y = A.Y * multiples;
            vec.Z = A.Z * multiples;
            return vec;
        }

        //除上(float)divis(的向量)
        public static Vector3 operator /(Vector3 A, float divisor)
        {
            // Float division by zero does not throw; it gives infinities, or NaN for zero
            // components.
            Vector3 vec;
            vec.X = A.X / divisor;
            vec.Y = A.Y / divisor;
            vec.Z = A.Z / divisor;
            return vec;
        }

        //加法
        public static Vector3 operator +(Vector3 A, Vector3 B)
        {
            Vector3 vec;
            vec.X = A.X + B.X;
            vec.Y = A.Y + B.Y;
            vec.Z = A.Z + B.Z;
            return vec;
        }

        //減法
        public static Vector3 operator -(Vector3 A, Vector3 B)
        {
            Vector3 vec;
            vec.X = A.X - B.X;
            vec.Y = A.Y - B.Y;
            vec.Z = A.Z - B.Z;
            return vec;
        }

        public float X;
        public float Y;
        public float Z;
    }
}
//$INSERT_ENDOFFILE$
