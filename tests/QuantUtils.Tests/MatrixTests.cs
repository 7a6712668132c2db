/*
 * Tests the Matrix and Vector arithmetic operators, transpose and inverse, and checks that
 * mismatched sizes or a singular matrix throw ArgumentException.
 */
using System;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class MatrixTests
    {
        [Fact]
        public void ProductsAndInverse()
        {
            Matrix a = new Matrix(new double[,] { { 2, 1, 0 }, { 1, 3, 1 }, { 0, 1, 4 } });
            Matrix b = new Matrix(new double[][] { new double[] { 1, 0 }, new double[] { 0, 1 }, new double[] { 1, 1 } });

            // Row 0 of a is (2,1,0); against b's columns (1,0,1) and (0,1,1) it gives 2 and 1.
            Matrix ab = a * b;
            Assert.Equal(new double[] { 2, 1 }, ab[0]);
            Assert.Equal(new double[] { 2, 4 }, ab[1]);
            Assert.Equal(new double[] { 4, 5 }, ab[2]);

            // a.Inverse() times a equals the identity within a tolerance of 1e-12.
            Assert.True((a.Inverse() * a).IsUnitMatrix(1e-12));
            Assert.False(a.IsUnitMatrix(1e-12));
            Matrix bt = b.Transpose();
            Assert.Equal(2, bt.NRows);
            Assert.Equal(b[2, 0], bt[0, 2]);
            // a*2 − a/0.5 and a − a both cancel to zero, leaving b·bᵀ. Its row 1 is (0,1) dotted
            // with b's rows (1,0), (0,1) and (1,1), which gives {0,1,1}.
            Assert.Equal(new double[] { 0, 1, 1 }, (a * 2.0 - a / 0.5 + (a - a) + bt.Transpose() * bt)[1]);

            Vector v = new Vector(new double[] { 1, 2, 3 });
            // Row 2 of a, (0,1,4), dotted with v = (1,2,3) gives 2 + 12 = 14.
            Assert.Equal(14.0, (a * v)[2]);
            // v*a multiplies by columns: (2+2+0, 1+6+3, 0+2+12) = (4,10,14).
            Assert.Equal(new double[] { 4, 10, 14 }, new double[] { (v * a)[0], (v * a)[1], (v * a)[2] });
            Assert.Equal(14.0, v * v);
            // v − v/2*2 cancels v, leaving the unit vector e0, whose first entry is 1.
            Assert.Equal(1.0, (v + Vector.UnitVector(3, 0) - v / 2.0 * 2.0)[0]);
        }

        [Fact]
        public void MismatchedSizesAndSingularMatrixThrow()
        {
            Matrix square = new Matrix(2, 2);
            Matrix wide = new Matrix(2, 3);
            Assert.Throws<ArgumentException>(() => square + wide);
            Assert.Throws<ArgumentException>(() => wide * square);
            Assert.Throws<ArgumentException>(() => wide * new Vector(2));
            Assert.Throws<ArgumentException>(() => new Vector(3) * square);
            Assert.Throws<ArgumentException>(() => new Vector(2) * new Vector(3));

            // The determinant is 1·4 − 2·2 = 0, so Inverse must throw.
            Matrix singular = new Matrix(new double[,] { { 1, 2 }, { 2, 4 } });
            Assert.Throws<ArgumentException>(() => singular.Inverse());
        }
    }
}
