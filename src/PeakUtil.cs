/*
 * Helpers that pick chromatographic peaks by center position or size, plus a static cache of
 * time-segment start times. The cache is filled either from a range collection or from a sample
 * data path, and is read back through TimeSegments. The peak helpers keep no state of their own.
 */
using System.Collections.Generic;
using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// various methods to work with peak
    /// </summary>
    public class PeakUtil
    {
		private static double[] s_timeSegments = null;
		public static void CacheTimeSegments(RangeCollection tsRanges)
		{
			// A null argument leaves any previously cached segments unchanged.
			if (tsRanges != null)
			{
				s_timeSegments = new double[tsRanges.Count];
				int i = 0;
				foreach (IRange r in tsRanges)
				{
					s_timeSegments[i++] = r.Start;
				}
			}
		}

		public static void CacheTimeSegments(string sampleDataPath)
		{
			if (sampleDataPath != null)
			{
				s_timeSegments = ArcherUtil.ReadTimeSegmentsFast(sampleDataPath).ToArray();
			}
		}

		public static double[] TimeSegments
		{
			get { return s_timeSegments; }
		}

        public static List<IChromPeak> GetPeaksInRange(IChromPeakList peakList, double xMin, double xMax)
        {
            List<IChromPeak> peaksInRange = new List<IChromPeak>();
            if (peakList != null)
            {
                foreach (IChromPeak cp in peakList)
                {
                    // Both bounds are inclusive, and a null list gives an empty result rather than
                    // null.
                    if (xMin <= cp.CenterX && cp.CenterX <= xMax)
                    {
                        peaksInRange.Add(cp);
                    }
                }
            }
            return peaksInRange;
        }

        public static IChromPeak GetNearestPeak(IChromPeakList peakList, double rt)
        {
            double dist = double.MaxValue;
            IChromPeak nearestChromPeak = null;

            double d;
            foreach (IChromPeak cp in peakList)
            {   
                d = Math.Abs(cp.CenterX - rt);
                // The strict comparison keeps the first of two equally distant peaks, and an empty
                // list returns null.
                if (d < dist)
                {
                    dist = d;
                    nearestChromPeak = cp;
                }
            }
            return nearestChromPeak;
        }

        public static IChromPeak GetLargestPeak(IChromPeakList peakList, bool useHeight)
        {
            // Starting at double.MinValue lets any finite height or area win. Ties keep the
            // earlier peak, and an empty list returns null.
            double maxValue = double.MinValue;
            IChromPeak largestPeak = null;

            double p;
            foreach(IChromPeak cp in peakList)
            {
                p = (useHeight) ? cp.Height : cp.Area;
                if (p > maxValue)
                {
                    maxValue = p;
                    largestPeak = cp;
                }
            }

            return largestPeak;
        }
    }
}
