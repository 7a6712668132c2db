/*
 * Fixed-length vector of doubles offering element-wise addition, subtraction, scaling and
 * division, plus a dot product. Every operator builds a new Vector and leaves its operands
 * unchanged. The binary operators throw ArgumentException when the two lengths differ.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    public class Vector
    {
        /// <summary>
        /// Sized at construction and never resized, so Length stays fixed for the object's life.
        /// </summary>
        private double[] m_elements;

        public Vector(int length)
        {
            m_elements = new double[length];
        }

        /// <summary>
        /// Copies the array, so later changes to the caller's array do not reach this vector.
        /// </summary>
        public Vector(double[] a)
        {
            m_elements = new double[a.Length];
            Array.Copy(a, m_elements, a.Length);
        }

        public Vector(Vector a)
        {
            m_elements = new double[a.Length];
            Array.Copy(a.m_elements, m_elements, a.Length);
        }

        public int Length { get { return m_elements.Length; } }

        public double this[int index] 
        {
            get { return m_elements[index]; }
            set { m_elements[index] = value; }
        }

        /// <summary>
        /// Returns a Unit Vector of prescribed length with specified element index set to 1.0, all other elements 0
        /// </summary>
        public static Vector UnitVector(int length, int index)
        {
            var a = new Vector(length);
            // An index outside 0 to length-1 throws from the underlying array.
            a[index] = 1.0;
            return a;
        }

        public static Vector operator +(Vector a, Vector b)
        {
            ValidateEqualSize(a, b);
            var r = new Vector(a.Length );
            for (var i = 0; i < a.Length; i++)
            {
                r[i] = a[i] + b[i];
            }
            return r;
        }

        public static Vector operator -(Vector a, Vector b)
        {
            ValidateEqualSize(a, b);
            var r = new Vector(a.Length);
            for (var i = 0; i < a.Length; i++)
            {
                r[i] = a[i] - b[i];
            }
            return r;
        }

        /// <summary>
        /// Dot product: multiplies matching elements and sums them to a scalar; two empty vectors
        /// give 0.
        /// </summary>
        public static double operator *(Vector a, Vector b)
        {
            ValidateEqualSize(a, b);
            var r = 0.0;
            for (var i = 0; i < a.Length; i++)
            {
                r += a[i]*b[i];
            }
            return r;
        }

        public static Vector operator *(double f, Vector a)
        {
            var r = new Vector(a);
            for (var i = 0; i < a.Length; i++)
            {
                r[i] *= f;
            }
            return r;
        }

        public static Vector operator *(Vector a, double f)
        {
            return f * a;
        }

        /// <summary>
        /// Division by zero follows IEEE rules and yields infinities or NaN rather than an
        /// exception.
        /// </summary>
        public static Vector operator /(Vector a, double f)
        {
            var r = new Vector(a);
            for (var i = 0; i < a.Length; i++)
            {
                r[i] /= f;
            }
            return r;
        }

        // matching dimension checker
        private static void ValidateEqualSize(Vector a, Vector b)
        {
            // Shared by every binary operator; the exception it throws carries no message.
            if( a.Length != b.Length )
            {
                throw new ArgumentException();
            }
        }
    }
}
