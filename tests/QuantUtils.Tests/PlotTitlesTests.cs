/*
 * Tests PlotTitles text for chromatogram, TIC, spectrum, signal and extracted-wavelength plots.
 * Each test builds an extraction filter, or passes values directly, and compares the whole title
 * string. A stub number format and the invariant UI culture fix the digits and wording.
 */
using System.Globalization;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class PlotTitlesTests
    {
        /// <summary>
        /// Returns F1 for masses and F2 for every other category, so masses print with one decimal
        /// and ranges with two.
        /// </summary>
        private class NumberFormat : INumericFormat
        {
            public string GetFormat(NumericColumnCategory category)
            {
                return category == NumericColumnCategory.Mass ? "F1" : "F2";
            }
        }

        /// <summary>
        /// Only the final path segment, sample1.d, appears in the titles.
        /// </summary>
        private const string Data = "/data/sample1.d";
        private PlotTitles m_titles;

        public PlotTitlesTests()
        {
            // The invariant UI culture keeps the expected wording independent of the machine's
            // language.
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            m_titles = new PlotTitles(new NumberFormat());
        }

        /// <summary>
        /// Each mass becomes an asymmetric range around its centre, and the titles print only that
        /// centre.
        /// </summary>
        private static RangeCollection Masses(params double[] centers)
        {
            RangeCollection ranges = new RangeCollection();
            foreach (double center in centers)
                ranges.Add(new AsymmetricRange(center, 0.3, 0.7));
            return ranges;
        }

        [Theory]
        [InlineData(MSScanType.MRM, "+ MRM CID@20.0 (300.2 -> 150.1) sample1.d")]
        [InlineData(MSScanType.ProductIon, "+ EIC Product Ion CID@20.0 (300.2 -> 150.1) sample1.d")]
        [InlineData(MSScanType.Scan, "+ EIC (150.1) Scan sample1.d")]
        [InlineData(MSScanType.SIM, "+ Selected Ion (150.1) sample1.d")]
        [InlineData(MSScanType.PrecursorIon, "+ EIC Precursor Ion (150.1 -> 300.2) sample1.d")]
        [InlineData(MSScanType.NeutralLoss, "+ EIC Neutral Loss (150.1 -[300.2] -> -150.1) sample1.d")]
        [InlineData(MSScanType.NeutralGain, "+ EIC Neutral Gain (150.1 +[300.2] -> 450.3) sample1.d")]
        public void ChromatogramTitleForEachScanType(MSScanType scanType, string expected)
        {
            PSetExtractChrom filter = new PSetExtractChrom();
            filter.MSScanTypeFilter = scanType;
            filter.CollisionEnergy = new MinMaxRange(19.0, 21.0);
            filter.MzOfInterestFilter = Masses(300.2);
            filter.IncludeMassRanges = Masses(150.1);

            // The ten points passed here mean no "NO DATA POINTS" marker is added. For the neutral
            // cases, 150.1 − 300.2 = −150.1 and 150.1 + 300.2 = 450.3.
            Assert.Equal(expected, m_titles.GetChromTitle(filter, Data, 10));
        }

        [Fact]
        public void EmptyFilterGivesPlaceholdersAndTheNoDataMarker()
        {
            PSetExtractChrom filter = new PSetExtractChrom();
            filter.MSScanTypeFilter = MSScanType.MRM;
            filter.IonPolarityFilter = IonPolarity.Negative;
            m_titles.BackgroundSubtracted = true;

            // In this title the minus sign marks negative polarity, -B marks background
            // subtraction, ** stands for masses that are not set, and 0 points adds the no-data
            // marker.
            Assert.Equal("- MRM-B (** -> **) sample1.d   ***NO DATA POINTS***", m_titles.GetChromTitle(filter, Data, 0));

            filter.MSScanTypeFilter = MSScanType.Scan;
            filter.IncludeMassRanges = Masses(150.1, 200.0);
            // Several masses are joined with ", ", and 3 points is enough to drop the marker.
            Assert.Equal("- EIC-B (150.1, 200.0) Scan sample1.d", m_titles.GetChromTitle(filter, Data, 3));

            PSetExtractSpectrum spectrum = new PSetExtractSpectrum();
            spectrum.MSScanTypeFilter = MSScanType.Scan;
            // A spectrum filter without a scan range prints ??? and gets the no-data marker. The
            // polarity is left unset here and prints as +.
            Assert.Equal("+ Scan-B (???) sample1.d   ***NO DATA POINTS***", m_titles.GetSpectrumTitle(spectrum, Data, 0.25));
        }

        [Theory]
        [InlineData(MSScanType.MRM, IonPolarity.Positive, "+ TIC MRM (** -> **) sample1.d")]
        [InlineData(MSScanType.ProductIon, IonPolarity.Both, "+/- TIC ProductIon (** -> **) sample1.d")]
        [InlineData(MSScanType.MRM | MSScanType.NeutralGain, IonPolarity.Negative, "- TIC NeutralGain | MRM (** -> **) sample1.d")]
        public void TicTitleForEachScanType(MSScanType scanType, IonPolarity polarity, string expected)
        {
            // Combined flags are listed as NeutralGain | MRM, and Both polarity prints as +/-.
            Assert.Equal(expected, m_titles.GetTICTitle(scanType, polarity, Data, 5));
        }

        [Theory]
        [InlineData(MSScanType.Scan, "+ Scan (1.00-2.00 min, 5 scans) sample1.d")]
        [InlineData(MSScanType.MRM, "+ MRM (1.00-2.00 min, 5 scans) (300.2 -> **) sample1.d")]
        [InlineData(MSScanType.PrecursorIon, "+ Precursor Ion (1.00-2.00 min, 5 scans) (** -> 300.2) sample1.d")]
        [InlineData(MSScanType.NeutralLoss, "+ Neutral Loss (1.00-2.00 min, 5 scans) NL sample1.d")]
        [InlineData(MSScanType.SIM, "+ SIM (1.00-2.00 min, 5 scans) (300.2) sample1.d")]
        public void SpectrumTitleForEachScanType(MSScanType scanType, string expected)
        {
            PSetExtractSpectrum filter = new PSetExtractSpectrum();
            filter.MSScanTypeFilter = scanType;
            filter.ScanRange = new RangeCollection();
            filter.ScanRange.Add(new MinMaxRange(1.0, 2.0));
            filter.MzOfInterestFilter = Masses(300.2);

            // The 1.00–2.00 minute range and 0.25 give "5 scans", which matches (2.0 − 1.0) / 0.25
            // + 1.
            Assert.Equal(expected, m_titles.GetSpectrumTitle(filter, Data, 0.25));
        }

        [Fact]
        public void SignalAndEwcTitles()
        {
            Assert.Equal("DAD1 - A:Sig=254 sample1.d", m_titles.GetSignalTitle("DAD1", "A", "Sig=254", Data));
            // Each range prints as centre,width: 250–260 gives 255,10 and 360–460 gives 410,100.
            Assert.Equal("DAD1 - A:Sig=255,10 Ref=410,100 sample1.d",
                m_titles.GetEWCTitle("DAD1", "A", new DoubleRange(250, 260), new DoubleRange(360, 460), Data));
        }
    }
}
