/*
 * Converts between text, integer and enum forms of the scan, uncertainty, retention time window,
 * peak selection, noise, smoothing, integrator and sample type settings, and tests values for
 * membership in fixed groups. Each string parser follows one pattern: start from a fixed default,
 * try Enum.Parse, and on any exception write a warning through the trace switch and return the
 * default. A caller therefore sees a bad input only as that default value, never as an exception.
 * The sample type predicates answer false for a name that fails to parse. An exception type for
 * errors that processing can continue past is declared alongside.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    // Parsing and conversion helpers for the enumerations used throughout the data analysis code
    public static class Enums
    {
        #region Class constants ////////////////////////////////////////////////////////////////
        /// <summary>
        /// Category text handed to the trace calls; the severity variants below add a bracketed
        /// prefix to this same base label.
        /// </summary>
        private const string CatBase = "Enums";
        private const string CatInfo = "[INFO] " + CatBase;
        private const string CatError = "[ERROR] " + CatBase;
        private const string CatWarning = "[WARNING] " + CatBase;
        #endregion Class constants /////////////////////////////////////////////////////////////

        /// <summary>
        /// Enum.Parse is case-sensitive and also accepts a numeric string or comma-separated names,
        /// so "3" yields the value 3 even when no member has it. Null, empty or unmatched text
        /// falls back to MRM with a warning.
        /// </summary>
        public static ScanType ParseScanType(string str)
        {
            var st = ScanType.MRM;
            try
            {
                st = (ScanType)Enum.Parse(typeof(ScanType), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown ScanType = " + str + ", defaulting to " + st.ToString(),
                    CatWarning);
            }

            return st;
        }

        /// <summary>
        /// Maps each single MSScanType flag to the ScanType of the same name; any value that is not
        /// one of these labels, such as a combination of flags, goes to the default branch.
        /// </summary>
        public static ScanType ToScanType(MSScanType msScanType)
        {
            switch (msScanType)
            {
                case MSScanType.Ms2Scan: return ScanType.Ms2Scan;
                case MSScanType.Ms2SIM: return ScanType.Ms2SIM;
                case MSScanType.ProductIon: return ScanType.ProductIon;
                case MSScanType.PrecursorIon: return ScanType.PrecursorIon;
                case MSScanType.MRM: return ScanType.MRM;
                case MSScanType.NeutralGain: return ScanType.NeutralGain;
                case MSScanType.NeutralLoss: return ScanType.NeutralLoss;
                // Example: Ms2Scan | Ms2SIM matches no case label, so it arrives here and yields
                // Ms2Scan. A combination without the Ms2Scan bit throws an ArgumentException that
                // carries no message.
                default:
                    // Note: Because we allow adding bit flags OR'ed together to get a combination MS2Scan and MS2SIM
                    // for using Follow Baselines mode in case the user uses both full scans and SIM scans, we need
                    // to check if a given combination has a MS2Scan bit set.  In this case, we'll take MS2Scan as the
                    // preferred scan type in mixed cases as a guarantee that we'll use the actual spectrum in that case.
                    if ((msScanType & MSScanType.Ms2Scan) > 0)
                        return ScanType.Ms2Scan;
                    else
                        throw new ArgumentException();
            }
        }

        /// <summary>
        /// The MS1 scan types have no MSScanType of their own and are folded onto their MS2
        /// counterparts, so ToScanType(ToMSScanType(ScanType.Ms1Scan)) gives back Ms2Scan, not
        /// Ms1Scan. Unlisted values give Unspecified rather than throwing, unlike ToScanType.
        /// </summary>
        public static MSScanType ToMSScanType(ScanType scanType)
        {
            switch (scanType)
            {
                case ScanType.MRM: return MSScanType.MRM;
                case ScanType.Ms1Scan:
                case ScanType.Ms2Scan: return MSScanType.Ms2Scan;
                case ScanType.Ms1SIM:
                case ScanType.Ms2SIM: return MSScanType.Ms2SIM;
                case ScanType.NeutralGain: return MSScanType.NeutralGain;
                case ScanType.NeutralLoss: return MSScanType.NeutralLoss;
                case ScanType.PrecursorIon: return MSScanType.PrecursorIon;
                case ScanType.ProductIon:
                    return MSScanType.ProductIon;
                default:
                    return MSScanType.Unspecified;
            }
        }

        /// <summary>
        /// MRM, neutral loss, neutral gain, product ion and precursor ion scans report MS2. The
        /// full scan and SIM types report MS1 whichever level their names carry, and any other
        /// value reports Unspecified.
        /// </summary>
        public static MSLevel ToMSLevel(ScanType scanType)
        {
            switch (scanType)
            {
                case ScanType.MRM:
                case ScanType.NeutralLoss:
                case ScanType.NeutralGain:
                case ScanType.ProductIon:
                case ScanType.PrecursorIon:
                    return MSLevel.MS2;

                case ScanType.Ms1Scan:
                case ScanType.Ms2Scan:
                case ScanType.Ms1SIM:
                case ScanType.Ms2SIM:
                    return MSLevel.MS1;
                default:
                    return MSLevel.Unspecified;
            }
        }

        /// <summary>
        /// Splits a flag combination into the single scan type flags it contains, in the ascending
        /// value order that Enum.GetValues returns. The composite and special members named below
        /// are skipped, so they are never reported even when their bits are present. Example:
        /// Ms2Scan | MRM yields an array of exactly those two members, without All. An argument
        /// that shares no bit with any kept member yields an empty array.
        /// </summary>
        public static MSScanType[] ParseScanTypes(MSScanType scanTypes)
        {
            // Start with list of all possible bits, e.g., the 8ish bits in MSScanType
            var msstA = (MSScanType[])Enum.GetValues(typeof(MSScanType));
            // Capacity is the member count, which is the most entries the loop can add.
            var msstL = new System.Collections.Generic.List<MSScanType>(msstA.Length);
            foreach (var mst in msstA)
            {
                // Exclude "Unspecified", "All", "AllMSMS", "NoName", and "SIM" flag settings from scanType matching
                if (mst != MSScanType.All && mst != MSScanType.AllMsMs && mst != MSScanType.SIM
                    && mst != MSScanType.Unspecified && mst != MSScanType.NoName)
                {
                    // Check if we have one of the 8 bits (masks) set in parameter
                    if ((scanTypes & mst) > 0)
                    {
                        msstL.Add(mst);
                    }
                }
            }
            return msstL.ToArray();
        }

        /// <summary>
        /// Same pattern as ParseScanType, with Relative as the fallback.
        /// </summary>
        public static UncertaintyMode ParseUncertaintyMode(string str)
        {
            var um = UncertaintyMode.Relative;
            try
            {
                um = (UncertaintyMode)Enum.Parse(typeof(UncertaintyMode), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown UncertaintyMode = " + str + ", defaulting to " + um.ToString(),
                    CatWarning);
            }

            return um;
        }

        /// <summary>
        /// The integer is cast straight to UncertaintyMode, with no lookup against the member
        /// names.
        /// </summary>
        public static UncertaintyMode ParseUncertaintyMode(int intValue)
        {
            var um = UncertaintyMode.Relative;
            try
            {
                um = (UncertaintyMode)intValue;
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown UncertaintyMode value = " + intValue + ", defaulting to " + um.ToString(),
                    CatWarning);
            }
            return um;
        }
        
        /// <summary>
        /// Text form with Percent as the fallback.
        /// </summary>
        public static RTRecognitionWindowUnits ParseRTRecognitionWindowUnits(string str)
        {
            return ParseRTRecognitionWindowUnits(str, RTRecognitionWindowUnits.Percent);
        }

        /// <summary>
        /// The caller's default is both the value returned when parsing fails and the value named
        /// in the warning.
        /// </summary>
        public static RTRecognitionWindowUnits ParseRTRecognitionWindowUnits(string str, RTRecognitionWindowUnits defaultValue)
        {
            var uoRTRW = defaultValue;
            try
            {
                uoRTRW = (RTRecognitionWindowUnits)Enum.Parse(typeof(RTRecognitionWindowUnits), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown RTRecognitionWindowUnits = " + str + ", defaulting to " + uoRTRW.ToString(),
                    CatWarning);
            }

            return uoRTRW;
        }

        /// <summary>
        /// Integer form with Percent as the default.
        /// </summary>
        public static RTRecognitionWindowUnits ParseRTRecognitionWindowUnits(int intValue)
        {
            return ParseRTRecognitionWindowUnits(intValue, RTRecognitionWindowUnits.Percent);
        }
        
        /// <summary>
        /// The integer is cast straight to the enum; defaultValue is returned only if that step
        /// throws.
        /// </summary>
        public static RTRecognitionWindowUnits ParseRTRecognitionWindowUnits(int intValue, RTRecognitionWindowUnits defaultValue)
        {
            var uoW = defaultValue;
            try
            {
                uoW = (RTRecognitionWindowUnits)intValue;
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown RTRecognitionWindowUnits value = " + intValue + ", defaulting to " + uoW.ToString(),
                    CatWarning);
            }
            return uoW;
        }

        /// <summary>
        /// Falls back to GreatestResponse for text that matches no member.
        /// </summary>
        public static PeakSelectionCriterion ParsePeakSelectionCriterion(string str)
        {
            var psc = PeakSelectionCriterion.GreatestResponse;
            try
            {
                psc = (PeakSelectionCriterion)Enum.Parse(typeof(PeakSelectionCriterion), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown PeakSelectionCriterion value = " + str + ", defaulting to " + psc.ToString(),
                    CatWarning);
            }

            return psc;
        }

        /// <summary>
        /// Falls back to RMS for text that matches no member.
        /// </summary>
        public static NoiseType ParseNoiseType(string str)
        {
            var nt = NoiseType.RMS;
            try
            {
                nt = (NoiseType)Enum.Parse(typeof(NoiseType), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown NoiseType value = " + str + ", defaulting to " + nt.ToString(),
                    CatWarning);
            }

            return nt;
        }

        /// <summary>
        /// Falls back to None, so unknown text turns smoothing off.
        /// </summary>
        public static SmoothingType ParseSmoothingType(string str)
        {
            var st = SmoothingType.None;
            try
            {
                st = (SmoothingType)Enum.Parse(typeof(SmoothingType), str);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown SmoothingType value = " + str + ", defaulting to " + st.ToString(),
                    CatWarning);
            }

            return st;
        }

        public static SmoothingFunctionType ToSmoothingFunctionType(SmoothingType smoothType)
        {
            switch (smoothType)
            {
                // Only Savitzky Golay smoothing is mapped; all other types map to None.
                case SmoothingType.SavitzkyGolay23:
                    return SmoothingFunctionType.SavitzkyGolay23;
                case SmoothingType.SavitzkyGolay45:
                    return SmoothingFunctionType.SavitzkyGolay45;
                default:
                    return SmoothingFunctionType.None;
            }
        }

        /// <summary>
        /// Falls back to AutoMagic_LC, and the warning quotes the rejected name.
        /// </summary>
        public static IntegratorType ParseIntegratorType(string intTypeName)
        {
            var it = IntegratorType.AutoMagic_LC;
            try
            {
                it = (IntegratorType)Enum.Parse(typeof(IntegratorType), intTypeName);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLineIf(
                    TraceSwitches.TraceWarning,
                    "Unknown IntegratorType value = " + intTypeName + ", defaulting to " + it.ToString(),
                    CatWarning);
            }

            return it;
        }


        /// <summary>
        /// Matrix, MatrixDup and MatrixBlank count as matrix samples. Null or unknown names return
        /// false rather than throwing, because the catch covers the parse failure.
        /// </summary>
        public static bool IsMatrixSample(string sampleTypeName)
        {
            try
            {
                var st = (SampleType)Enum.Parse(typeof(SampleType), sampleTypeName);
                return (SampleType.Matrix == st || SampleType.MatrixDup == st || SampleType.MatrixBlank == st);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses, then delegates to the SampleType overload, so the text and enum forms share one
        /// definition of the group.
        /// </summary>
        public static bool IsCalibrationOrQCSample(string sampleTypeName)
        {
            try
            {
                var st = (SampleType)Enum.Parse(typeof(SampleType), sampleTypeName);
                return IsCalibrationOrQCSample(st);
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Calibration and QC only; CC samples are tested separately below.
        /// </summary>
        public static bool IsCalibrationOrQCSample(SampleType sampleType)
        {
            return (SampleType.Calibration == sampleType || SampleType.QC == sampleType);
        }

        /// <summary>
        /// True only for CC; unparseable names give false.
        /// </summary>
        public static bool IsCCSample(string sampleTypeName)
        {
            try
            {
                var st = (SampleType)Enum.Parse(typeof(SampleType), sampleTypeName);
                return (SampleType.CC == st);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// String form of the wider group below, with the same false result on a failed parse.
        /// </summary>
        public static bool IsCalibrationOrQCOrCCSample(string sampleTypeName)
        {
            try
            {
                var st = (SampleType)Enum.Parse(typeof(SampleType), sampleTypeName);
                return IsCalibrationOrQCOrCCSample(st);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same members as IsCalibrationOrQCSample plus CC.
        /// </summary>
        public static bool IsCalibrationOrQCOrCCSample(SampleType sampleType)
        {
            return (SampleType.Calibration == sampleType || SampleType.QC == sampleType || SampleType.CC == sampleType);
        }


        /// <summary>
        /// Parses, then delegates, so an unknown name counts as not blank.
        /// </summary>
        public static bool IsBlankSample(string sampleTypeName)
        {
            try
            {
                var st = (SampleType)Enum.Parse(typeof(SampleType), sampleTypeName);
                return IsBlankSample(st);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Both Blank and DoubleBlank count as blanks.
        /// </summary>
        public static bool IsBlankSample(SampleType sampleType)
        {
            return (SampleType.Blank == sampleType || SampleType.DoubleBlank == sampleType);
        }

        /// <summary>
        /// Union of the two families below: the FollowBaseline integrators and the AutoMagic
        /// integrators. Any other type gives false.
        /// </summary>
        public static bool IsParameterFreeIntegrator(IntegratorType integratorType)
        {
            return IsMsIntegrator(integratorType) || IsMsMsIntegrator(integratorType);
        }

        public static bool IsMsIntegrator(IntegratorType integratorType)
        {
            return
                integratorType == IntegratorType.FollowBaseline_GC ||
                integratorType == IntegratorType.FollowBaseline_LC;
        }

        public static bool IsMsMsIntegrator(IntegratorType integratorType)
        {
            switch (integratorType)
            {
                case IntegratorType.AutoMagic:
                case IntegratorType.AutoMagic_GC:
                case IntegratorType.AutoMagic_LC:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The string overloads compare against the member names with ==, so matching is exact and
        /// case-sensitive. Unlike the parse methods, a numeric string never matches, and null gives
        /// false.
        /// </summary>
        public static bool IsParameterFreeIntegrator(string integratorType)
        {
            return IsMsIntegrator(integratorType) || IsMsMsIntegrator(integratorType);
        }

        public static bool IsMsMsIntegrator(string integratorType)
        {
            return
                integratorType == IntegratorType.AutoMagic.ToString() ||
                integratorType == IntegratorType.AutoMagic_GC.ToString() ||
                integratorType == IntegratorType.AutoMagic_LC.ToString();
        }

        public static bool IsMsIntegrator(string integratorType)
        {
            return 
                integratorType == IntegratorType.FollowBaseline_GC.ToString() ||
                integratorType == IntegratorType.FollowBaseline_LC.ToString();
        }

    }

    /// <summary>
    /// RecoverableQuantitationException is thrown when the Quantitative Analysis 
    /// Engine has encountered an exception where it is possible to recover
    /// and continue to process. (e.g. backup data is used in case the main
    /// data file is corrupt, calculation is skipped on a set of spectra
    /// and the integration percentage is lower than the user defined thresholds)
    /// </summary>
    [Serializable]
    public class RecoverableQuantitationException : ApplicationException
    {
        /// <summary>
        /// Exception constructor
        /// </summary>
        public RecoverableQuantitationException() : base() { }

        /// <summary>
        /// Carries only a message.
        /// </summary>
        public RecoverableQuantitationException(string message) : base(message) { }

        /// <summary>
        /// Keeps the underlying exception as InnerException, so a handler that continues processing
        /// can still report the original cause.
        /// </summary>
        public RecoverableQuantitationException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
