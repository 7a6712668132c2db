/*
 * Tests Statistics.LinearLeastSquaresFit on the exact line y = 1 + 2x, with all coefficients free
 * and with one held, and checks its argument errors. A last test checks GetTValue at two degrees
 * of freedom and the mean and spread of SampleGaussian.
 */
using System;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class StatisticsTests
    {
        private static readonly double[] X = { 0, 1, 2, 3, 4 };
        private static readonly double[] Y = { 1, 3, 5, 7, 9 };

        /// <summary>
        /// Basis functions 1 and x, so the model is a[0] + a[1]·x.
        /// </summary>
        private static void Line(double x, double[] values)
        {
            values[0] = 1.0;
            values[1] = x;
        }

        [Fact]
        public void KnownLineIsFitted()
        {
            double[] a = new double[2];
            double[][] covar;
            // The data lie exactly on the line, so chisq is 0. With unit weights, the slope
            // variance is 1 / Σ(x − 2)² = 1/10 = 0.1.
            double chisq = Statistics.LinearLeastSquaresFit(X, Y, null, a, null, 2, out covar, Line);

            Assert.Equal(1.0, a[0], 9);
            Assert.Equal(2.0, a[1], 9);
            Assert.Equal(0.0, chisq, 9);
            Assert.Equal(0.1, covar[1][1], 9);
        }

        [Fact]
        public void LineIsFittedWithOneCoefficientHeld()
        {
            double[] a = { 1, 0 };
            double[][] covar;
            // Only the first listed index, 1, is fitted, so a[0] keeps its preset 1.
            double chisq = Statistics.LinearLeastSquaresFit(X, Y, new double[] { 1, 1, 1, 1, 1 },
                a, new int[] { 1, 0 }, 1, out covar, Line);

            Assert.Equal(1.0, a[0]);
            Assert.Equal(2.0, a[1], 9);
            Assert.Equal(0.0, chisq, 9);
            // With the intercept fixed, the slope variance is 1 / Σx² = 1/30.
            Assert.Equal(1.0 / 30, covar[1][1], 9);
        }

        [Fact]
        public void BadCoefficientIndexesAndZeroSigmaThrow()
        {
            double[][] covar;
            ArgumentException ex = Assert.Throws<ArgumentException>(() =>
                Statistics.LinearLeastSquaresFit(X, Y, null, new double[2], new int[] { 0, 0 }, 2, out covar, Line));
            Assert.StartsWith("Duplicate", ex.Message);

            ex = Assert.Throws<ArgumentException>(() =>
                Statistics.LinearLeastSquaresFit(X, Y, null, new double[2], new int[] { 0, 5, 0 }, 2, out covar, Line));
            Assert.StartsWith("Invalid", ex.Message);

            ex = Assert.Throws<ArgumentException>(() =>
                Statistics.LinearLeastSquaresFit(X, Y, new double[] { 1, 1, 0, 1, 1 }, new double[2], null, 2, out covar, Line));
            Assert.StartsWith("Zero", ex.Message);
        }

        [Fact]
        public void TValueAndGaussianSamples()
        {
            Assert.Equal(12.70620473, Statistics.GetTValue(0.95, 1));
            // At 100 degrees of freedom the expected value is 1.96.
            Assert.Equal(1.96, Statistics.GetTValue(0.95, 100));

            double sum = 0.0, sumSq = 0.0;
            const int count = 20000;
            for (int i = 0; i < count; i++)
            {
                double g = Statistics.SampleGaussian();
                sum += g;
                sumSq += g * g;
            }
            // 20,000 standard normal draws should give a mean near 0 and a mean square near 1; the
            // bounds are wide, so random failures are unlikely.
            Assert.InRange(sum / count, -0.1, 0.1);
            Assert.InRange(sumSq / count, 0.9, 1.1);
        }
    }
}
