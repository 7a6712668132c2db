/*
 * Tests the Enums helpers: parsing names with a default for unknown input, converting between the
 * scan-type, MS-level and smoothing enums, and classifying sample-type and integrator names. A
 * last test checks that BaseUtilities.GetEnumString returns display text rather than the raw enum
 * member name.
 */
using System;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class EnumsTests
    {
        [Fact]
        public void NamesAndFlagsConvertAndUnknownNamesGiveTheDefault()
        {
            Assert.Equal(ScanType.ProductIon, Enums.ParseScanType("ProductIon"));
            // Unknown names do not throw; each Parse method returns its own default, for example
            // MRM here and Relative for uncertainty mode.
            Assert.Equal(ScanType.MRM, Enums.ParseScanType("NoSuchScan"));
            Assert.Equal(UncertaintyMode.Relative, Enums.ParseUncertaintyMode("Sideways"));
            // The integer overload maps the underlying value, and 1 maps to Absolute.
            Assert.Equal(UncertaintyMode.Absolute, Enums.ParseUncertaintyMode(1));
            // With an explicit default, an unknown name returns that value; without one, the
            // built-in default Percent is used.
            Assert.Equal(RTRecognitionWindowUnits.Minutes, Enums.ParseRTRecognitionWindowUnits("Hours", RTRecognitionWindowUnits.Minutes));
            Assert.Equal(RTRecognitionWindowUnits.Percent, Enums.ParseRTRecognitionWindowUnits("Hours"));
            Assert.Equal(PeakSelectionCriterion.GreatestResponse, Enums.ParsePeakSelectionCriterion("Best"));
            Assert.Equal(NoiseType.RMS, Enums.ParseNoiseType("Peak"));
            Assert.Equal(SmoothingType.Gaussian, Enums.ParseSmoothingType("Gaussian"));
            Assert.Equal(IntegratorType.AutoMagic_LC, Enums.ParseIntegratorType("Magic"));

            Assert.Equal(ScanType.NeutralLoss, Enums.ToScanType(MSScanType.NeutralLoss));
            // When the input holds two flags, Ms2Scan wins.
            Assert.Equal(ScanType.Ms2Scan, Enums.ToScanType(MSScanType.Ms2Scan | MSScanType.Ms2SIM));
            // SIM has no ScanType counterpart, so the conversion throws instead of guessing.
            Assert.Throws<ArgumentException>(() => Enums.ToScanType(MSScanType.SIM));
            Assert.Equal(MSScanType.Ms2SIM, Enums.ToMSScanType(ScanType.Ms1SIM));
            Assert.Equal(MSLevel.MS2, Enums.ToMSLevel(ScanType.PrecursorIon));
            Assert.Equal(MSLevel.MS1, Enums.ToMSLevel(ScanType.Ms1Scan));
            Assert.Equal(SmoothingFunctionType.SavitzkyGolay45, Enums.ToSmoothingFunctionType(SmoothingType.SavitzkyGolay45));
            // Gaussian has no SmoothingFunctionType, so the result is None.
            Assert.Equal(SmoothingFunctionType.None, Enums.ToSmoothingFunctionType(SmoothingType.Gaussian));

            // Combined flags are split into single values in the order Scan, ProductIon, MRM; SIM
            // does not appear in the result.
            Assert.Equal(new MSScanType[] { MSScanType.Scan, MSScanType.ProductIon, MSScanType.MRM },
                Enums.ParseScanTypes(MSScanType.MRM | MSScanType.ProductIon | MSScanType.SIM | MSScanType.Scan));
        }

        [Fact]
        public void SampleAndIntegratorClassification()
        {
            Assert.True(Enums.IsMatrixSample("MatrixDup"));
            Assert.False(Enums.IsMatrixSample("Nonsense"));
            Assert.True(Enums.IsCalibrationOrQCSample("QC"));
            // CC counts as calibration-or-QC-or-CC but not as calibration-or-QC.
            Assert.False(Enums.IsCalibrationOrQCSample("CC"));
            Assert.True(Enums.IsCCSample("CC"));
            Assert.True(Enums.IsCalibrationOrQCOrCCSample("CC"));
            Assert.False(Enums.IsCalibrationOrQCOrCCSample("Sample"));
            Assert.True(Enums.IsBlankSample("DoubleBlank"));
            Assert.False(Enums.IsBlankSample("Matrix"));

            Assert.True(Enums.IsParameterFreeIntegrator(IntegratorType.FollowBaseline_GC));
            // The check works both on the enum and on a type name given as a string.
            Assert.True(Enums.IsParameterFreeIntegrator("AutoMagic"));
            Assert.False(Enums.IsParameterFreeIntegrator(IntegratorType.Agile));
            Assert.False(Enums.IsParameterFreeIntegrator("RTE"));
        }

        [Fact]
        public void EnumValueGivesItsDisplayTextFromTheResources()
        {
            // The value is mapped to a human-readable label, so DoubleBlank becomes "Double
            // Blank".
            Assert.Equal("Double Blank", BaseUtilities.GetEnumString(SampleType.DoubleBlank, false));
            Assert.Equal("Standard Addition", BaseUtilities.GetEnumString(BracketingType.StandardAddition, true));
            Assert.Equal("External", BaseUtilities.GetEnumString(StandardMode.EStd, false));
            Assert.Equal("Absolute", BaseUtilities.GetEnumString(UncertaintyMode.Absolute, false));
            Assert.Equal("L/W", BaseUtilities.GetEnumString(MZDeltaUnits.Thomsons, false));
        }
    }
}
