using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative {
  /// <summary>
  /// Utility class with useful statistical methods.
  /// </summary>
  public class Statistics {
    #region least squares
    /// <summary>
    /// This delegate should be used to implement the set of functions to be fit by linear least squares
    /// algorithm.
    /// </summary>
    /// <param name="x">At what x coordinate the functions should be evaluated.</param>
    /// <param name="fitValues">Output array of the functions evaluated at x.</param>
    public delegate void FitFunctions(double x, double[] fitValues);

    /// <summary>
    /// Given the n data points [x[0..n-1], y[0..n-1]] with individual standard deviations
    /// sig[0..n-1], use chi-squared minimization to determine the coefficients a[0..ma-1] of
    /// the fitting function y = 
    /// SUM[over i from 0 to ma-1](a[i] * afunc(x, i)).
    /// If sig is null, assume all points have equal weights.
    /// Here we solve the fitting equations using the normal equations and Gauss-Jordan
    /// elimination. A required subset of the parameters a[0..ma-1] may be held fixed
    /// - if ma is not equal to the full amount, only the subset given by lista[0..mfit-1] will be fit.
    /// The value of chi-squared is returned,
    /// and the covariance matrix is returned in covar[0..ma-1][0..ma-1].
    /// </summary>
    /// <param name="x">x-coordinates of the set of data points.</param>
    /// <param name="y">y-values for the set of data points.</param>
    /// <param name="sig">probable error on the measurement; can be null, in which case all measurements are equally weighted.</param>
    /// <param name="fitFunctions">The set of functions to be fit.</param>
    /// <returns>chi-squared</returns>
    public static double LinearLeastSquaresFit(double[] x, double[] y, double[] sig,
          double[] a, int[] lista, int mfit, out double[][] covar, FitFunctions fitFunctions) {
      // ma comes from a.Length. On entry a holds the values of the held parameters; on return
      // every listed parameter carries its fitted value.
      int ma = a.Length;

      // With no lista every parameter is fitted in its natural order, so lista becomes {0, 1, ...,
      // ma-1}.
      if (lista == null) {
        lista = new int[ma];
        for (int i = 0; i < ma; i++) {
          lista[i] = i;
        }
      }
      else {
        // This appends each index missing from the first mfit entries, so lista ends as a full
        // permutation with fitted indices first and held ones after. It needs lista.Length >= ma.
        // Example: ma=4, mfit=2, lista={3,1,_,_} becomes {3,1,0,2}.
        int j = mfit;

        for (int i = 0; i < ma; i++) {
          int k = 0;
          for (int l = 0; l < mfit; l++) {
            if (lista[l] == i) {
              k++;
            }
          }

          if (k == 0) {
            lista[j++] = i;
          }
          else if (k > 1) {
            throw new ArgumentException("Duplicate value in coefficient index array", "lista");
          }
        }

        // j ends equal to ma only when the first mfit entries are distinct indices in 0..ma-1.
        if (j != ma) {
          throw new ArgumentException("Invalid coefficient index array", "lista");
        }
      }

      covar = new double[ma][];
      double[][] beta = new double[ma][];
      for (int j = 0; j < ma; j++) {
        covar[j] = new double[ma];

        for (int k = 0; k < ma; k++) {
          covar[j][k] = 0.0;
        }

        // beta is a column of one-element rows because GaussJordan takes its right-hand sides as a
        // matrix.
        beta[j] = new double[1];
        beta[j][0] = 0.0;
      }
      
      int ndata = x.Length;
      // With no sig every weight is 1, so chi-squared reduces to the plain sum of squared
      // residuals.
      if (sig == null) {
        sig = new double[ndata];
        for (int i = 0; i < ndata; i++) {
          sig[i] = 1.0;
        }
      }
      else {
        // Zero standard deviations not allowed
        for (int i = 0; i < ndata; i++) {
          // A zero sig would divide by zero in both the weight 1/sig² and the residual scaling.
          if (sig[i] == 0) {
            throw new ArgumentException("Zero standard deviations not allowed; index = " + i);
          }
        }
      }

      double[] afunc = new double[ma];

      for (int i = 0; i < ndata; i++) {
        fitFunctions(x[i], afunc);
        double ymmod = y[i];
        // This subtracts the held parameters' contribution, so the normal equations solve only for
        // the fitted ones.
        if (mfit < ma) {
          for (int j = mfit; j < ma; j++) {
            ymmod -= a[lista[j]] * afunc[lista[j]];
          }
        }

        double sqrSig = 1.0 / (sig[i] * sig[i]);
        // Only the lower triangle of the normal matrix is accumulated here; the loop below mirrors
        // it.
        for (int j = 0; j < mfit; j++) {
          double wt = afunc[lista[j]] * sqrSig;
          for (int k = 0; k <= j; k++) {
            covar[j][k] += wt * afunc[lista[k]];
          }
          beta[j][0] += wt * ymmod;
        }
      }

      if (mfit > 1) {
        for (int j = 1; j < mfit; j++) {
          for (int k = 0; k < j; k++) {
            covar[k][j] = covar[j][k];
          }
        }
      }

      // Take().ToArray() copies only the outer array; the rows stay shared, so what GaussJordan
      // writes into them lands in covar and beta.
      MatrixAlgorithms.GaussJordan(covar.Take(mfit).ToArray(), beta.Take(mfit).ToArray());

      for (int j = 0; j < mfit; j++) {
        a[lista[j]] = beta[j][0];
      }

      // Chi-squared uses all ma coefficients, held ones included.
      double chisq = 0.0;
      for (int i = 0; i < ndata; i++) {
        fitFunctions(x[i], afunc);

        double sum = 0.0;
        for (int j = 0; j < ma; j++) {
          sum += a[j] * afunc[j];
        }

        double t = (y[i] - sum) / sig[i];
        chisq += t * t;
      }

      CovarianceSort(covar, ma, lista, mfit);

      return chisq;
    }

    /// <summary>
    /// This spreads the mfit x mfit block, stored in lista order, over the full ma x ma matrix
    /// indexed by parameter number.
    /// </summary>
    private static void CovarianceSort(double[][] covar, int ma, int[] lista, int mfit) {
      for (int i = 0; i < ma; i++) {
        for (int j = i + 1; j < ma; j++) {
          // The lower triangle is cleared so it can take the remapped entries.
          covar[j][i] = 0.0;
        }
      }

      // Convert the matrix from one indexed according to lista into one indexed according to parameter values
      for (int i = 0; i < mfit; i++) {
        for (int j = i + 1; j < mfit; j++) {
          if (lista[j] > lista[i]) {
            covar[lista[j]][lista[i]] = covar[i][j];
          }
          else {
            covar[lista[i]][lista[j]] = covar[i][j];
          }
        }
      }

      // covar[0][0] is saved because row 0 is overwritten with the diagonal next.
      double swap = covar[0][0];

      // Store the diagonal elements (variance) in the first row
      for (int i = 0; i < ma; i++) {
        covar[0][i] = covar[i][i];

        // And clear the rest of the diagonal
        covar[i][i] = 0.0;
      }

      covar[lista[0]][lista[0]] = swap;
      for (int i = 1; i < mfit; ++i) {
        covar[lista[i]][lista[i]] = covar[0][i];
      }

      // The lower triangle is mirrored into the upper one so the result is symmetric.
      for (int i = 1; i < ma; i++) {
        for (int j = 0; j < i; j++) {
          covar[j][i] = covar[i][j];
        }
      }
    }

    #endregion

    #region random gaussian generation
    private static Random s_random = new Random();
    private static double s_rand = 0.0;
    private static bool s_gotRand = false;

    /// <summary>
    /// Generate a random number sequence drawn from a gaussian distribution
    /// with mean = 0.0 and standard deviation 1.0.
    /// </summary>
    /// <returns>Independent random numbers drawn from a gaussian distribution
    /// with mean 0.0 and standard deviation 1.0.</returns>
    public static double SampleGaussian() {
      // Each pass produces two independent deviates. The second is cached here and returned by the
      // next call.
      if (s_gotRand) {
        s_gotRand = false;
        return s_rand;
      }
      double u1, u2, rsq;
      do {
        u1 = 2.0 * s_random.NextDouble() - 1.0;
        u2 = 2.0 * s_random.NextDouble() - 1.0;
        rsq = u1 * u1 + u2 * u2;
      } while (rsq > 1.0);

      double fac = Math.Sqrt(-2.0 * Math.Log(rsq) / rsq);
      s_rand = u1 * fac;
      s_gotRand = true;
      return u2 * fac;
    }
    #endregion

    #region T95
    private const double T95_Limit = 1.96;
    private static readonly double[] T95 = new double[] {
      double.PositiveInfinity, 12.70620473, 4.30265273, 3.182446305,
      2.776445105, 2.570581835, 2.446911846, 2.364624251,
      2.306004133, 2.262157158, 2.228138842, 2.200985159,
      2.178812827, 2.160368652, 2.144786681, 2.131449536,
      2.119905285, 2.109815559, 2.100922037, 2.09302405,
      2.085963441, 2.079613837, 2.073873058, 2.068657599,
      2.063898547, 2.059538536, 2.055529418, 2.051830493,
      2.048407115, 2.045229611
    };
    
    /// <summary>
    /// Given a confidence value and a sample size, this function will compute the 
    /// student's t value for a two-sided statistical confidence level.
    /// Only the 95% level is currently supported.
    /// </summary>
    /// <param name="confidence">A value from 0.0 to 1.0</param>
    /// <param name="df">Degrees of freedom (trials minus 1)</param>
    /// <returns>The student's t value for the TWO-sided confidence limits of p.</returns>
    public static double GetTValue(double confidence, int df) {
      // The table is indexed by df. df=0 gives infinity, df=4 gives 2.776445105, and df of 30 or
      // more gives T95_Limit. A negative df throws IndexOutOfRangeException.
      double t95 = ((df < T95.Length) ? T95[df] : T95_Limit);
      return t95;
    }
    #endregion
  }
}
