/*
 * Tests PeakUtil's peak selection on three hand-built peaks: selection by retention-time range, by
 * the nearest peak and by the largest peak, plus the null and empty cases.
 */
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class PeakUtilTests
    {
        /// <summary>
        /// Sets only the three fields the selectors use: centre retention time, height and area.
        /// </summary>
        private static ChromPeak Peak(double rt, double height, double area)
        {
            ChromPeak peak = new ChromPeak();
            peak.CenterX = rt;
            peak.Height = height;
            peak.Area = area;
            return peak;
        }

        [Fact]
        public void RightPeaksAreSelectedFromSeveral()
        {
            ChromPeak early = Peak(1.0, 50, 900), middle = Peak(2.0, 300, 400), late = Peak(3.0, 100, 500);
            ChromPeakList peaks = new ChromPeakList();
            peaks.AddRange(new IChromPeak[] { early, middle, late });

            // Both ends of the range are inclusive: peaks at 2.0 and 3.0 are kept, and the one at
            // 1.0 is not.
            Assert.Equal(new IChromPeak[] { middle, late }, PeakUtil.GetPeaksInRange(peaks, 2.0, 3.0));
            Assert.Empty(PeakUtil.GetPeaksInRange(null, 0, 10));
            // 2.7 is 0.3 from late and 0.7 from middle.
            Assert.Same(late, PeakUtil.GetNearestPeak(peaks, 2.7));
            // With true the height-300 middle peak wins; with false the area-900 early peak wins.
            Assert.Same(middle, PeakUtil.GetLargestPeak(peaks, true));
            Assert.Same(early, PeakUtil.GetLargestPeak(peaks, false));
            // An empty list gives null, while a null list in GetPeaksInRange gives an empty
            // result.
            Assert.Null(PeakUtil.GetNearestPeak(new ChromPeakList(), 1.0));
        }
    }
}
