// Stand-in for the vendor's data-access filter and peak interfaces (IPSetExtractChrom,
// IPSetExtractSpectrum, IChromPeak, IChromPeakList). The data-access layer hands these in;
// here each has one plain class with settable members that a caller fills.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameters of a chromatogram extraction.
    /// </summary>
    public interface IPSetExtractChrom
    {
        /// <summary>Ion polarity.</summary>
        IonPolarity IonPolarityFilter { get; }
        /// <summary>Scan type.</summary>
        MSScanType MSScanTypeFilter { get; }
        /// <summary>Collision energy.</summary>
        IRange CollisionEnergy { get; }
        /// <summary>m/z of interest (precursor).</summary>
        RangeCollection MzOfInterestFilter { get; }
        /// <summary>Included mass ranges.</summary>
        RangeCollection IncludeMassRanges { get; }
    }

    /// <summary>
    /// Plain chromatogram extraction parameters.
    /// </summary>
    public class PSetExtractChrom : IPSetExtractChrom
    {
        /// <summary>Ion polarity.</summary>
        public IonPolarity IonPolarityFilter { get; set; }
        /// <summary>Scan type.</summary>
        public MSScanType MSScanTypeFilter { get; set; }
        /// <summary>Collision energy.</summary>
        public IRange CollisionEnergy { get; set; }
        /// <summary>m/z of interest (precursor).</summary>
        public RangeCollection MzOfInterestFilter { get; set; }
        /// <summary>Included mass ranges.</summary>
        public RangeCollection IncludeMassRanges { get; set; }
    }

    /// <summary>
    /// Parameters of a spectrum extraction.
    /// </summary>
    public interface IPSetExtractSpectrum
    {
        /// <summary>Ion polarity.</summary>
        IonPolarity IonPolarityFilter { get; }
        /// <summary>Scan type.</summary>
        MSScanType MSScanTypeFilter { get; }
        /// <summary>Time ranges of the scans.</summary>
        RangeCollection ScanRange { get; }
        /// <summary>m/z of interest.</summary>
        RangeCollection MzOfInterestFilter { get; }
    }

    /// <summary>
    /// Plain spectrum extraction parameters.
    /// </summary>
    public class PSetExtractSpectrum : IPSetExtractSpectrum
    {
        /// <summary>Ion polarity.</summary>
        public IonPolarity IonPolarityFilter { get; set; }
        /// <summary>Scan type.</summary>
        public MSScanType MSScanTypeFilter { get; set; }
        /// <summary>Time ranges of the scans.</summary>
        public RangeCollection ScanRange { get; set; }
        /// <summary>m/z of interest.</summary>
        public RangeCollection MzOfInterestFilter { get; set; }
    }

    /// <summary>
    /// A chromatographic peak.
    /// </summary>
    public interface IChromPeak
    {
        /// <summary>Retention time of the apex.</summary>
        double CenterX { get; }
        /// <summary>Height.</summary>
        double Height { get; }
        /// <summary>Area.</summary>
        double Area { get; }
    }

    /// <summary>
    /// Plain chromatographic peak.
    /// </summary>
    public class ChromPeak : IChromPeak
    {
        /// <summary>Retention time of the apex.</summary>
        public double CenterX { get; set; }
        /// <summary>Height.</summary>
        public double Height { get; set; }
        /// <summary>Area.</summary>
        public double Area { get; set; }
    }

    /// <summary>
    /// A list of chromatographic peaks.
    /// </summary>
    public interface IChromPeakList : IEnumerable<IChromPeak>
    {
    }

    /// <summary>
    /// Plain list of chromatographic peaks.
    /// </summary>
    public class ChromPeakList : List<IChromPeak>, IChromPeakList
    {
    }
}
