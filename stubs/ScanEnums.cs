// Stand-in for the vendor's data-access enumerations of scan type, MS level, polarity,
// noise and smoothing; only the values that QuantUtils names.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Scan types, one bit each.
    /// </summary>
    [Flags]
    public enum MSScanType
    {
        /// <summary>No scan type.</summary>
        Unspecified = 0,
        /// <summary>MS1 full scan.</summary>
        Scan = 0x1,
        /// <summary>MS2 full scan.</summary>
        Ms2Scan = 0x2,
        /// <summary>Selected ion monitoring.</summary>
        SIM = 0x4,
        /// <summary>MS2 selected ion monitoring.</summary>
        Ms2SIM = 0x8,
        /// <summary>Product ion scan.</summary>
        ProductIon = 0x10,
        /// <summary>Precursor ion scan.</summary>
        PrecursorIon = 0x20,
        /// <summary>Neutral loss scan.</summary>
        NeutralLoss = 0x40,
        /// <summary>Neutral gain scan.</summary>
        NeutralGain = 0x80,
        /// <summary>Multiple reaction monitoring.</summary>
        MRM = 0x100,
        /// <summary>Scan type without a name.</summary>
        NoName = 0x200,
        /// <summary>Every MS/MS scan type.</summary>
        AllMsMs = ProductIon | PrecursorIon | NeutralLoss | NeutralGain | MRM,
        /// <summary>Every scan type.</summary>
        All = Scan | Ms2Scan | SIM | Ms2SIM | AllMsMs | NoName
    }

    /// <summary>
    /// MS level of a scan.
    /// </summary>
    public enum MSLevel
    {
        /// <summary>No level.</summary>
        Unspecified,
        /// <summary>MS1.</summary>
        MS1,
        /// <summary>MS2.</summary>
        MS2
    }

    /// <summary>
    /// Ion polarity.
    /// </summary>
    public enum IonPolarity
    {
        /// <summary>Positive ions.</summary>
        Positive,
        /// <summary>Negative ions.</summary>
        Negative,
        /// <summary>Both polarities.</summary>
        Both
    }

    /// <summary>
    /// Noise algorithm.
    /// </summary>
    public enum NoiseType
    {
        /// <summary>Root mean square noise.</summary>
        RMS
    }

    /// <summary>
    /// Smoothing function.
    /// </summary>
    public enum SmoothingFunctionType
    {
        /// <summary>No smoothing.</summary>
        None,
        /// <summary>2/3 point Savitzky-Golay.</summary>
        SavitzkyGolay23,
        /// <summary>4/5 point Savitzky-Golay.</summary>
        SavitzkyGolay45
    }
}
