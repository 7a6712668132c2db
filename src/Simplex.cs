using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    // Simplex algorithm
	public class Simplex 
	{

		/// <summary>
		/// Tolerance used for every sign and zero test on tableau values.
		/// </summary>
		private const double EPS = 0.000001;

		/*===========================================================
		   Simplex method. 
		   MAIN PARAMETERS (input):
		       a - tabluea of coefficient after transfering to the canonical form
					(array n x (m+1), look at detailed description below);
		       n - number of variable x (without additional);
		       m - number of constraints (except for the condition of non-negativity);
		       m1 - number of less-then inequalities;
		       m2 - number of great-then inequalities;
		       m3 - number of equalities;
		   MAIN PARAMETERS (output):
		       iposv - index of basis variable in row, places from n + 1 to n + m1 + m2,
							and from n + 1 + m1 + m2 to n + m;
		       izrov - index of non-basis variables - everywhere from 1 to n
		               (consistency of the notation of indexes is preserved everywhere);
		       a - transformed tableau; 
		   MAIN RESULTS:
		       function return:
		               0 (fine) -  no another iterations, therefore the maximum has been reached.
		               -1 (error) - no feasible solution exists.
		               1 (error) - the solution is unbounded.
		   
		   Example of tableau for constraints:

		      y = 4.98 + 0.57x1 + 0.76x2 - max    ==>   -y + 0.57 x1 + 076 x2 = -4.98
		      ---------------------------------         ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		      0.68x1 + 2.77x2 <= 18.9                      0.68*x1 + 2.77*x2 <= 18.9

		          | -1.00  0.57  0.76 | -4.98 |
		      a = |                   |       |   ==>   a[1][1] = -1.00; a[1][2] = 0.57; a[1][3]; a[1][4] = +4.98; 
		          |  0.68  2.77 |  18.9 |       |         a[2][1] = 0.68; a[2][2] = 2.77; a[2][3] = 18.9
		          --------------------------------

		   ============================================================*/
        public int RunSimplexMethod(double[][] a, int n, int m, int m1, int m2, int m3,
                                            out int[] izrov, out int[] iposv)
        {
		    int m12,kh;
		    int kp = 0;
		    int ip = 0;

            
            if (m != m1 + m2 + m3)
                throw new ApplicationException("Bad constraint counts in Simplex");

            // Rows: 0 is unused, 1 is the objective, 2..m+1 are the constraints, and m+2 is the
            // phase-one auxiliary objective.
            if (a.Length != (m + 3))
                throw new ApplicationException("Bad tableau dimension m = " + a.Length);

            int n1 = (n + 1);
            int m1plus = (m + 1);
            izrov = new int[n1];
            iposv = new int[m1plus];
            int[] l1 = new int[n1 + 1];
            int[] l3 = new int[m1plus];
		    
            // l1 and l3 used to track active columns and rows in index "tableau" for fast sorting and reduction
		    int nl1 = n;  
		    // Variables are numbered from 1, and variable j is stored at column index j+1. Column
		    // 1 holds the constants.
		    for (int j = 1; j <= n; j++) l1[j] = izrov[j] = j;

            // a =  [-f_0 | c_0 c_1 c_2 ... c_n]
            //      [b_1  |a11 a12 a13 ... a1n]
            //      [b_2  |a21 a22 a22 ... a2n]
            //      [ :   | :  :   :       : ]
            //      [ b_m |am1 am2 .       : ]
		    for (int i = 1; i <= m; i++)
            {
                // Each row needs n+2 entries: index 0 is unused, 1 holds the constant, and 2..n+1
                // hold the coefficients.
                if (a[i].Length != n + 2)
                    throw new ApplicationException("Bad tableau dimension n = " + a[i].Length);

			    // Right-hand sides must be non-negative. A constraint with a negative one must be
			    // negated, with its inequality reversed, before the call.
			    if (a[1 + i][1] < 0.0) 
                    throw new ApplicationException("Bad input tableau in Simplex");

			    // The starting basis is one added variable per constraint, numbered n+i.
			    iposv[i]=n+i;
		    }

		    double q1 = 0.0;
		    // Phase one runs only when there are greater-than or equality constraints, since only
		    // those rows need artificial variables.
		    if (m2 + m3 > 0) 
            {
			    for (int i=1; i <= m2; i++) l3[i]=1;
			    for (int k=1; k <= n1; k++) 
                {
				    q1 = 0.0;
				    // The auxiliary objective is minus the sum of the greater-than and equality
				    // rows.
				    for (int i=m1+1; i <= m; i++) q1 += a[i+1][k];
				    a[m+2][k] = -q1;
			    }
			    for(;;) 
                {
				    FindMaxElement(a, m1plus, l1, nl1, false, ref kp, out q1);
				    // Nothing can still improve the auxiliary objective, but its value is below
				    // zero, so an artificial variable cannot reach zero.
				    if ((q1 <= EPS) && (a[m+2][1] <= -EPS)) 
					    return -1; // No feasible answer is possible
				    if ((q1 <= EPS) && (a[m+2][1] <= EPS)) 
                    { 
					    // End of computations of first phase
					    m12 = m1+m2+1;
					    bool pivotFound = false;
					    // remove arteficial variables. Pivot to achive this
					    for(ip = m12; ip <= m; ip++) 
                        {
						    // An artificial variable still in the basis at zero level. It is
						    // pivoted out on any column with a non-zero entry in its row.
						    if (iposv[ip] == (ip+n)) 
                            {	// Found an arteficial variable for the current basis
							    FindMaxElement(a, ip, l1, nl1, true, ref kp, out q1);
							    if (Math.Abs(q1) > EPS)
							    {
								    pivotFound = true;
								    break;
							    }
						    }
					    }
					    if (!pivotFound)
					    {
                            // All remaining arteficial variables are zero.
                            // Exclude their indicies from the list of variables to consider
						    for(int i = m1+1; i <= m1+m2; i++)
                            {
							    if (l3[i-m1] == 1) 
                                {
								    for (int j = 1; j <= n1; j++) 
									    a[i+1][j] = - a[i+1][j];
							    }
						    }
						    break;
					    }
				    }
				    else
				    {
					    FindPivot(a, m, n, ref ip, kp);
					    if (ip == 0) return -1;	// No feasible answer is possible
				    }
				    PivotExchange(a, m1plus, n, ip, kp);
				    kh = kp + 1;
				    // An artificial variable for an equality row that leaves the basis has its
				    // column removed from l1, so it can never come back.
				    if (iposv[ip] >= (n + m1 + m2 + 1)) 
                    {	// Exchange a basic arth. variable to a free variable.
					    int i;
					    for(i = 1; i <= nl1; i++)
						    if (l1[i] == kp) break;
					    nl1--;
					    for(int j = i; j <= nl1; j++) 
						    l1[j] = l1[j+1];
				    } 
				    else 
                    {
					    int kh1 = iposv[ip] - m1 - n;
					    // The first time a greater-than row's surplus leaves the basis, its column
					    // is negated and the auxiliary row is adjusted.
					    if ((kh1 >= 1) && l3[kh1] > 0) 
                        {
						    l3[kh1] = 0;
						    a[m+2][kh] = a[m+2][kh]  +1.0;
						    for(int i = 1; i <= m+2; i++) 
							    a[i][kh] = -a[i][kh];
					    }
				    }
                    // Perform the exchange step
				    int swap = izrov[kp];
				    izrov[kp]=iposv[ip];
				    iposv[ip]=swap;
			    }
		    }

		    // Caps phase two at 2(n+m) pivots. Passing the cap throws instead of returning a code.
		    int itmax = 2 * (n + m);
		    for (int ii = 1; ii <= itmax; ii++)  
            {
			    FindMaxElement(a, 0, l1, nl1, false, ref kp, out q1);
			    if (q1 <= EPS) 
			    {
				    // Maximum has been reached.
				    return 0;
			    }

			    FindPivot(a, m, n, ref ip, kp);
			    if (ip == 0) 
				    return 1;	// Solution is unbounded. Return with error.

			    // Phase two passes m, so the auxiliary row m+2 is no longer updated. Phase one
			    // passed m+1 to keep it current.
			    PivotExchange(a, m, n, ip, kp);
			    int ll = izrov[kp];
			    izrov[kp]=iposv[ip];
			    iposv[ip]=ll;
		    }

            throw new ApplicationException("Simplex failed to find a solution in " + itmax +
                     " iterations");
        }

		/*==================================================================
				   *************** SIMPLEX METHOD(PART 1) ***************
		             1) search maximal element c_k in column k;
		             2) if c_k is negative, then the end of computations - no
		             another iterations, therefore the maximum has been reachd;
		             3) others -> part 2.
		   ====================================================================*/
        private void FindMaxElement(double[][] y, 
                                     int mm, 
                                     int[] lCols, // lCols contains indicies of columns to be considered
                                     int nCols, // nCols is the length of lCols
                                     bool iAbsoluteValue,
                                     ref int kp, 
                                     out double bmax)
        {
            if (nCols <= 0)
            {
                bmax = 0;
                return;
            }

            // lCols holds variable numbers, and variable ct sits at column ct+1. In absolute mode
            // bmax keeps its sign, but the comparison uses magnitudes.
            kp = lCols[1];             // Set initial column index as the first one in lCols list
            bmax = y[1+mm][1+kp];      // Get y 
	
	        for(int k = 2; k <= nCols; k++) 
            {
		        int ct = lCols[k];     // Actual column being considered by index (skipping 0 in fwd notation)
                int ctplus = ct + 1;   // Transform back at indexing with fwd notation
                double q1;

                // We might be looking for something positive or optionally (for simplex) for negative.
                q1 = iAbsoluteValue 
                    ? Math.Abs(y[1 + mm][ctplus]) - Math.Abs(bmax)
                    : y[1 + mm][ctplus] - bmax;
                if (q1 > 0.0) 
                {
                    bmax = y[1 + mm][ctplus];  // New biggest (positive or abs positive) value
                    kp = ct;                   // Track which column has the biggest
                }
	        }
        }

		/*======================================================================
		       *************** Simplex method (part 2) ***************

		   Search row and column of pivot element. Result: ip and kp, 
		       if ip = 0, then the solution is unbounded. 
		   ============================================================================*/
		private void FindPivot(double[][] y, int m, int n, ref int ip, int kp) 
		{
            // Find first element in column where rhs element (y[..][1]) is negative
            // This determines which row will limit the pivot
			int kp1 = kp+1;
			ip = 0;
			int i;
            // Only a negative coefficient limits how far the entering variable can grow. If no row
            // has one, the column is unbounded and ip stays 0.
            for(i = 1; i <= m; i++)
				if (y[1 + i][kp1] < (-EPS)) break;
		
					// the solution is unbounded
			if (i > m) 
			{
				ip = 0;
				return;
			}

            // Ratio test: the row with the smallest -b_i/a_ik limits the step. Ties are broken by
            // comparing the same ratio across later columns.
            double bmax = -y[i + 1][1] / y[i + 1][kp1];	
			ip=i;
			for(i = ip + 1; i <= m; i++) 
            {
				int ii = i + 1;
				if (y[ii][kp1] < (-EPS)) 
                {
					double q1 = - y[ii][1]/y[ii][kp1];
					if (q1 < bmax) 
                    {
						ip = i;
						bmax = q1;
					} 
                    else 
                    {
						if (q1 == bmax) 
                        {	// bland's anti-cycling rule.
							int j;
							double qq2 = 0.0;
							double qq1 = 0.0;
							for(j = 1; j <= n; j++) 
                            {
								qq1 = -y[ip + 1][j + 1] / y[ip + 1][kp1];
								qq2 = -y[ii][j + 1] / y[ii][kp1];
								if (qq2 != qq1) break;
							}
							if (qq2 < qq1) ip = i;
						}
					}
				}
			}
		}

		/*=========================================================================
			   *************** Simplex method (Part 3) ***************
			perform the exchange step.
		   =========================================================================*/
		private void PivotExchange(double[][] y, int i1, int k1, int ip, int kp) 
		{
			int kp1 = kp+1;
			int ip1 = ip+1;
			// The pivot is replaced by its reciprocal. The pivot row is scaled by -1/piv, and
			// every other row is updated through its scaled pivot-column entry.
			double piv = 1.0/y[ip1][kp1];
			int i1plus = i1 + 1;
			int k1plus = k1 + 1;

			for (int i = 1; i <= i1plus; i++)
			{
				if (i != ip1) 
				{
					y[i][kp1] *= piv;
					for (int j=1; j <= k1plus; j++)
						if (j != kp1)
							y[i][j] -= y[ip1][j] * y[i][kp1];
				}
			}
			for (int i = 1;  i <= k1plus; i++)
				if (i != kp1) y[ip1][i] *= -piv;
			y[ip1][kp1]=piv;
		}
	}
}
