/*
 * Tests Simplex.RunSimplexMethod on small linear programs built into tableaux. The arguments after
 * the tableau are the variable count n, then m, the number of constraints, and then how many of
 * them are ≤, ≥ and = rows, in that row order. The method returns 0 at an optimum, −1 when the
 * problem is infeasible and 1 when it is unbounded. On success, a[1][1] holds the objective value
 * and iposv names the basic variable of each row.
 */
using System;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class SimplexTests
    {
        // Places the objective row and the constraint rows (b | coefficients negated) from a[1][1]
        // of an (m + 3) x (n + 2) tableau.
        private static double[][] Tableau(int n, params double[][] rows)
        {
            // This makes m + 2 rows: row 0, the objective, the m constraints and an empty last
            // row. Together with the unused row, that is the m + 3 stated above.
            double[][] a = new double[rows.Length + 2][];
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = new double[n + 2];
                // Row 0 and the last row are left all zero.
                if (i >= 1 && i <= rows.Length)
                    Array.Copy(rows[i - 1], 0, a[i], 1, n + 1);
            }
            return a;
        }

        [Fact]
        public void OptimumWithLessGreaterAndEqualConstraints()
        {
            double[][] a = Tableau(4,
                new double[] { 0, 1, 1, 3, -0.5 },
                new double[] { 740, -1, 0, -2, 0 },
                new double[] { 0, 0, -2, 0, 7 },
                new double[] { 0.5, 0, -1, 1, -2 },
                new double[] { 9, -1, -1, -1, -1 });
            int[] izrov, iposv;

            // Arguments 4,4,2,1,1 mean four variables and four constraints: two ≤ rows, one ≥ row
            // and one = row.
            Assert.Equal(0, new Simplex().RunSimplexMethod(a, 4, 4, 2, 1, 1, out izrov, out iposv));

            Assert.Equal(17.025, a[1][1], 9);
            double[] x = new double[5];
            // iposv[i] names the variable that row i solves for; values above n are slack
            // variables and are skipped. Variables not in the basis, such as x1 here, stay 0.
            for (int i = 1; i <= 4; i++)
                if (iposv[i] <= 4)
                    x[iposv[i]] = a[i + 1][1];
            double[] expected = { 0, 0, 3.325, 4.725, 0.95 };
            for (int j = 1; j <= 4; j++)
                Assert.Equal(expected[j], x[j], 9);
        }

        [Fact]
        public void PhaseOneHandsPhaseTwoAFeasibleTableau()
        {
            int[] izrov, iposv;
            // maximise -x1 with 3x1 <= 5, x1 <= 10, 3x1 >= 5 and 3x1 >= 0: the optimum is at x1 = 5/3
            double[][] a = Tableau(1, new double[] { 0, -1 }, new double[] { 5, -3 }, new double[] { 10, -1 },
                new double[] { 5, -3 }, new double[] { 0, -3 });
            Assert.Equal(0, new Simplex().RunSimplexMethod(a, 1, 4, 2, 2, 0, out izrov, out iposv));
            // Maximising −x1 with x1 ≥ 5/3 gives the objective −5/3.
            Assert.Equal(-5.0 / 3, a[1][1], 9);

            // maximise x1 + x2 with -x1 + x2 <= 2, x1 <= 10, x2 <= 10, 2x1 - 2x2 >= 0, 2x1 + 3x2 >= 0
            // and -2x1 + x2 = 0: only x1 = x2 = 0 is feasible
            a = Tableau(2, new double[] { 0, 1, 1 }, new double[] { 2, 1, -1 }, new double[] { 10, -1, 0 },
                new double[] { 10, 0, -1 }, new double[] { 0, -2, 2 }, new double[] { 0, -2, -3 }, new double[] { 0, 2, -1 });
            // Six constraints: three ≤ rows, two ≥ rows and one = row.
            Assert.Equal(0, new Simplex().RunSimplexMethod(a, 2, 6, 3, 2, 1, out izrov, out iposv));
            Assert.Equal(0.0, a[1][1], 9);
        }

        [Fact]
        public void InfeasibleAndUnboundedProblemsAreReported()
        {
            int[] izrov, iposv;
            // maximise x1 with x1 <= 1 and x1 >= 2
            double[][] infeasible = Tableau(1, new double[] { 0, 1 }, new double[] { 1, -1 }, new double[] { 2, -1 });
            Assert.Equal(-1, new Simplex().RunSimplexMethod(infeasible, 1, 2, 1, 1, 0, out izrov, out iposv));

            // maximise x1 + x2 with x1 - x2 <= 1
            double[][] unbounded = Tableau(2, new double[] { 0, 1, 1 }, new double[] { 1, -1, 1 });
            // x1 − x2 ≤ 1 does not stop x1 + x2 from growing, so the result is 1.
            Assert.Equal(1, new Simplex().RunSimplexMethod(unbounded, 2, 1, 1, 0, 0, out izrov, out iposv));
        }

        [Fact]
        public void BadConstraintCountsThrow()
        {
            int[] izrov, iposv;
            double[][] a = Tableau(1, new double[] { 0, 1 }, new double[] { 1, -1 });
            // 1 + 1 + 0 = 2 constraint rows are declared by type, but m is 1, so the call throws.
            Assert.Throws<ApplicationException>(() => new Simplex().RunSimplexMethod(a, 1, 1, 1, 1, 0, out izrov, out iposv));
        }
    }
}
