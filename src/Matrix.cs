using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    // Simple matrix class
    public class Matrix
    {
        /// <summary>
        /// Dimensions are fixed at construction; only element values change afterwards.
        /// </summary>
        private readonly int m_nCols;
        private readonly int m_nRows;
        private double[][] m_elements;

        // Ordinary ctor.
        public Matrix(int nRows, int nCols)
        {
            m_nCols = nCols;
            m_nRows = nRows;
            m_elements = new double[m_nRows][];
            for (var i = 0; i < m_nRows; i++)
            {
                m_elements[i] = new double[m_nCols];
            }
        }

        // 2D array constructor.
        public Matrix(double[,] a)
        {
            m_nRows = a.GetLength(0);
            m_nCols = a.GetLength(1);
            m_elements = new double[m_nRows][];
            for (var i = 0; i < m_nRows; i++)
            {
                var r = new double[m_nCols];
                for (var j = 0; j < m_nCols; j++)
                {
                    r[j] = a[i, j];
                }
                m_elements[i] = r;
            }
        }

        // jagged array constructor - the row length is taken from the first row;
        // shorter rows are padded with zeros and longer rows are truncated
        public Matrix(double[][] a)
        {
            m_nRows = a.Length;
            // With no rows, the column count stays zero and the element array stays null.
            if( m_nRows > 0 )
            {
                m_nCols = a[0].Length;
                m_elements = new double[m_nRows][];
                for (var i = 0; i < m_nRows; i++)
                {
                    m_elements[i] = new double[m_nCols];
                    var len = Math.Min(m_nCols, a[i].Length);
                    Array.Copy(a[i], m_elements[i], len);
                }
            }
        }

        // Copy ctor.
        public Matrix(Matrix a)
        {
            m_nCols = a.NColumns;
            m_nRows = a.NRows;
            m_elements = new double[m_nRows][];
            for (var i = 0; i < m_nRows; i++)
            {
                m_elements[i] = new double[m_nCols];
                // Copies NColumns values from each source row, so every source row must hold at
                // least that many.
                Array.Copy(a[i], m_elements[i], m_nCols);
            }
        }

        public int NRows { get { return m_nRows; } }

        public int NColumns { get { return m_nCols; } }

        /// <summary>
        /// Returns a deep copy, so callers may overwrite it freely. Inverse relies on this to let
        /// GaussJordan work in place without touching this matrix.
        /// </summary>
        internal double[][] Elements
        {
            get
            {
                var r = new double[NRows][];
                for (var i = 0; i < NRows; i++)
                {
                    r[i] = new double[NColumns];
                    Array.Copy(m_elements[i], r[i], NColumns);
                }
                return r;
            }
        }


        /// <summary>
        /// The getter returns the live row array, so writes through it change this matrix. The
        /// setter stores the given array itself, so the two stay shared.
        /// </summary>
        public double[] this[int row]
        {
            get { return m_elements[row]; }
            set { m_elements[row] = value; }
        }

        public double this[int row, int col]
        {
            get { return m_elements[row][col]; }
            set { m_elements[row][col] = value; }
        }

        /// <summary>
        /// Returns a n x n Unit Matrix
        /// </summary>
        /// <param name="rank">Specifies the order of the square unit Matrix</param>
        public static Matrix UnitMatrix(int rank)
        {
            var r = new Matrix(rank, rank);
            for (var i = 0; i < rank; i++)
                r[i][i] = 1.0;
            return r;
        }

        
        /// <summary>
        /// Determines whether the matrix approximately a Unit Matrix
        /// </summary>
        /// <param name="maxDelta">max amount that any matrix location can differ from Unit Matrix (along either diagonal)</param>
        /// <returns>true if matrix is approximately a Unit Matrix; else false</returns>
        public bool IsUnitMatrix(double maxDelta)
        {
            bool result = true;
            // Stops at the first element outside the tolerance. For a non-square matrix only
            // positions with equal row and column count as diagonal.
            for (int r = 0; r < m_nRows && result != false; ++r)
            {
                double[] rowN = this.m_elements[r];
                for (int c = 0; c < m_nCols && result != false; ++c)
                {
                    if (r == c)
                    {
                        // With maxDelta 0.01, a diagonal 1.005 passes, and so does an off-diagonal
                        // -0.008; an off-diagonal 0.02 fails.
                        if (Math.Abs(rowN[r] - 1.0) > maxDelta) result = false;
                    }
                    else
                    {
                        if (Math.Abs(rowN[c]) > maxDelta) result = false;
                    }

                }
            }
            return result;
        }


        // Matrices must have matching dimensions to be summed
        public static Matrix operator +(Matrix a, Matrix b)
        {
            // Throws ArgumentException before any result is allocated.
            ValidateEqualSize(a, b);
            var m = new Matrix(a.NRows, a.NColumns);
            var nr = a.NRows;
            var nc = a.NColumns;
            for (var i = 0; i < nr; i++)
            {
                for (var j = 0; j < nc; j++)
                {
                    m[i][j] = a[i][j] + b[i][j];
                }
            }
            return m;
        }

        // Matrices must have matching dimensions to be subtracted
        public static Matrix operator -(Matrix a, Matrix b)
        {
            ValidateEqualSize(a, b);
            var m = new Matrix(a.NRows, a.NColumns);
            var nr = a.NRows;
            var nc = a.NColumns;
            for (var i = 0; i < nr; i++)
            {
                for (var j = 0; j < nc; j++)
                {
                    m[i][j] = a[i][j] - b[i][j];
                }
            }
            return m;
        }

        // if A is r x k and B is k x s, then A * B is r x s
        public static Matrix operator *(Matrix a, Matrix b)
        {
            // For a 2 x 3 times a 3 x 4, the result is 2 x 4 and each entry sums 3 products.
            ValidateForProduct(a, b);
            var m = new Matrix(a.NRows, b.NColumns);
            for (var i = 0; i < a.NRows; i++)
            {
                var ar = a[i];
                for (var j = 0; j < b.NColumns; j++)
                {
                    double tally = 0;
                    for (var k = 0; k < a.NColumns; k++)
                    {
                        tally += ar[k] * b[k][j];
                    }
                    m[i][j] = tally;
                }
            }
            return m;
        }

        // if A is r x k and V is length n, A * V yields V of length r
        public static Vector operator *(Matrix a, Vector b)
        {
            ValidateForProduct(a, b);
            var v = new Vector(a.NRows);
            for (var i = 0; i < a.NRows; i++)
            {
                var ar = a[i];
                double tally = 0;
                for (var j = 0; j < a.NColumns; j++)
                {
                    tally += ar[j] * b[j];
                }
                v[i] = tally;
            }
            return v;
        }

        // V is length n, B is n x m, so V * B is length m
        public static Vector operator *(Vector a, Matrix b)
        {
            ValidateForProduct(a, b);
            var v = new Vector(b.NColumns);
            for (var j = 0; j < b.NColumns; j++)
            {
                double tally = 0;
                for (var i = 0; i < b.NRows; i++)
                {
                    tally += a[i] * b[i][j];
                }
                v[j] = tally;
            }
            return v;
        }

        // Each term is multiplied by f.
        public static Matrix operator *(double f, Matrix a)
        {
            // Scales a copy, so the operand is left unchanged.
            var m = new Matrix(a);
            for (var i = 0; i < a.NRows; i++)
            {
                var ar = m[i];
                for (var j = 0; j < a.NColumns; j++)
                {
                    ar[j] *= f;
                }
            }
            return m;
        }

        // Each term is multiplied by f.
        public static Matrix operator *(Matrix a, double f)
        {
            return f * a;
        }

        // Each term is divided by f
        public static Matrix operator /(Matrix a, double f)
        {
            // Division by zero does not throw; it yields infinities or NaN, as double arithmetic
            // does.
            var m = new Matrix(a);
            for (var i = 0; i < a.NRows; i++)
            {
                var mr = m[i];
                for (var j = 0; j < a.NColumns; j++)
                {
                    mr[j] /= f;
                }
            }
            return m;
        }

        // Returns a matrix that is this matrix reflected about the diagonal.
        public Matrix Transpose()
        {
            // For a 2 x 3 matrix the result is 3 x 2, with t[j][i] taken from this[i][j].
            var t = new Matrix(NColumns, NRows);
            for (var i = 0; i < NRows; i++)
            {
                var mr = this[i];
                for (var j = 0; j < NColumns; j++)
                {
                    t[j][i] = mr[j];
                }
            }
            return t;
        }

        // Uses the GaussJordan algratim to invert the matrix
        public Matrix Inverse()
        {
            // GaussJordan treats this as a t x t array, so the matrix is expected to be square. A
            // singular matrix throws ArgumentException.
            var ai = Elements;
            var aj = UnitMatrix(NColumns).Elements;
            MatrixAlgorithms.GaussJordan(ai, aj);
            // The inverse is read from ai, which GaussJordan overwrites in place. aj only receives
            // the transformed right-hand side and is not used.
            var mi = new Matrix(ai);
            return mi;
        }

        // matching dimension checker
        private static void ValidateEqualSize(Matrix a, Matrix b)
        {
            if (a.NRows != b.NRows || a.NColumns != b.NColumns)
                throw new ArgumentException();
        }

        // matching dimension checker
        private static void ValidateForProduct(Matrix a, Matrix b)
        {
            // Inner dimensions must agree: a 2 x 3 can multiply a 3 x 4, but not a 4 x 3.
            if (a.NColumns != b.NRows)
                throw new ArgumentException();
        }

        // matching dimension checker
        private static void ValidateForProduct(Matrix a, Vector b)
        {
            if (a.NColumns != b.Length)
                throw new ArgumentException();
        }

        // matching dimension checker
        private static void ValidateForProduct(Vector a, Matrix b)
        {
            if (a.Length != b.NRows)
                throw new ArgumentException();
        }
    }

}
