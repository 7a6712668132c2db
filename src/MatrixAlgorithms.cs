/*
 * Inverts a square matrix in place by Gauss-Jordan elimination with full pivoting. The same row
 * operations are applied to a companion matrix b, which ends holding the inverse times its
 * original contents. Matrix.Inverse passes a unit matrix as b, so b also ends as the inverse.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    public class MatrixAlgorithms
    {
        /// <summary>
        /// <para>In situ matrix inverstion </para>
        /// </summary>
        /// <param name="a">Matrix to be inverted</param>
        /// <param name="b">A square matrix of the same rank as A</param>
        public static void GaussJordan(double[][] a, double[][] b)
        {
            // Note: Originally derived from NR, routine was modified to handle 
            // several rows and columns concurrently. Now routine may be called to 
            // invert a |b| = 0 to inverts a, just setting |b| to unit matrix 
            // in that case. ala NR dimensional variables:
            // a(1:t,1:t)
            // b(1:t,1:m) 
            var t = a.Length;
            // b must have at least one row; its column count sets how many right-hand columns are
            // carried through.
            var m = b[0].Length;

            var ll = new int[t];
            var kk = new int[t];
            // ipiv counts how often each column has served as pivot; a count above one signals a
            // singular matrix. kk and ll record each step's pivot row and column so the swaps can
            // be undone at the end.
            var ipiv = new int[t];

            // Initialize the ipiv to zero
            for (var i = 0; i < t; i++)
            {
                ipiv[i] = 0;
            }

            for (var i = 0; i < t; i++)
            {
                var big = 0.0;
                int irow = 0;
                int icol = 0;

                for (var j = 0; j < t; j++)
                {
                    if (ipiv[j] == 1) continue;
                    for (var k = 0; k < t; k++)
                    {
                        if (ipiv[k] == 0)
                        {
                            var temp = Math.Abs(a[j][k]);
                            // Using >= lets a zero entry be picked when every remaining entry is
                            // zero, so the singular check below is what rejects that case.
                            if (temp >= big)
                            {
                                big = temp;
                                irow = j;
                                icol = k;
                            }
                        }
                        else if (ipiv[k] > 1)
                            throw new ArgumentException("Input matrix is singular");
                    }
                }
                ipiv[icol] = ipiv[icol] + 1;

                // Moving the pivot onto the diagonal swaps rows of both a and b, which keeps b
                // consistent with a.
                if (irow != icol)
                {
                    double swap;
                    for (var l = 0; l < t; l++)
                    {
                        swap = a[irow][l];
                        a[irow][l] = a[icol][l];
                        a[icol][l] = swap;
                    }
                    for (var l = 0; l < m; l++)
                    {
                        swap = b[irow][l];
                        b[irow][l] = b[icol][l];
                        b[icol][l] = swap;
                    }
                }

                kk[i] = irow;
                ll[i] = icol;
                if (a[icol][icol] == 0.0)
                    throw new ArgumentException("Input matrix is singular");
                
                // The pivot slot is set to 1 before scaling, so it ends holding 1/pivot, an entry
                // of the inverse. Example: a = [[2]] and b = [[1]] end as [[0.5]] and [[0.5]].
                var swap1 = 1.0/a[icol][ icol];
                a[icol][ icol] = 1.0;
                for (var l = 0; l < t; l++)
                    a[icol][l] *= swap1;
                
                for (var l = 0; l < m; l++)
                    b[icol][l] *= swap1;
                
                for (var l1 = 0; l1 < t; l1++)
                {
                    if (l1 != icol)
                    {
                        var swap2 = a[l1][icol];

                        // Zeroing this slot before the subtraction leaves -swap2/pivot in it,
                        // again building the inverse inside a.
                        a[l1][ icol] = 0.0;
                        for (var l = 0; l < t; l++)
                            a[l1][l] -= a[icol][l]*swap2;

                        for (var l = 0; l < m; l++)
                            b[l1][l] -= b[icol][l]*swap2;
                    }
                }
            }

            // The earlier row interchanges act as column interchanges on the inverse, so they are
            // reversed by swapping columns, last step first.
            for (var l = (t - 1); l >= 0; l--)
            {
                if (kk[l] != ll[l])
                {
                    for (var k = 0; k < t; k++)
                    {
                        var swap = a[k][kk[l]];
                        a[k][kk[l]] = a[k][ll[l]];
                        a[k][ll[l]] = swap;
                    }
                }
            }
        }
    }
}
