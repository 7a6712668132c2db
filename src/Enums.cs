/*
 * Declares the option enums, a method-state bit set, a batch-state enum and a numeric-format
 * interface shared by the quantitation code. Most enums are Serializable and put a
 * DisplayTextResourceAttribute key on each member. Together with the
 * DisplayTextResourceAssemblyAttribute on the type, that key points display text at the named
 * resource set rather than at the member identifier. Members with explicit values keep those
 * numbers whatever their declaration order. Members without them are numbered by the compiler from
 * zero in declaration order.
 */
using System;
using System.Resources;
using Agilent.MassSpectrometry.CoreDefinitions;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative {
  /// <summary>
  /// Enumerated types and structures used by the Quant programs and libraries
  /// </summary>
  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum IntegratorType {
    /// <summary>
    /// These members have no explicit values, so Agile is 0 and Claire is 8. Inserting or
    /// reordering a member changes the number of every member after it, and with it any value kept
    /// in integer form.
    /// </summary>
    [DisplayTextResourceAttribute("IntegratorType_Agile")]
    Agile,
    [DisplayTextResourceAttribute("IntegratorType_RTE")]
    RTE,
    [DisplayTextResourceAttribute("IntegratorType_AutoMagic")]
    AutoMagic,
    [DisplayTextResourceAttribute("IntegratorType_AutoMagic_LC")]
    AutoMagic_LC,
    [DisplayTextResourceAttribute("IntegratorType_AutoMagic_GC")]
    AutoMagic_GC,
    [DisplayTextResourceAttribute("IntegratorType_FollowBaseline_LC")]
    FollowBaseline_LC,
    [DisplayTextResourceAttribute("IntegratorType_FollowBaseline_GC")]
    FollowBaseline_GC,
    [DisplayTextResourceAttribute("IntegratorType_Genie")]
    Genie,
    [DisplayTextResourceAttribute("IntegratorType_Claire")]
    Claire
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum ChromatographyType {
		/// <summary>
		/// None is 0, so it is what an unset field of this type holds. The first member of every
		/// enum in this file is likewise 0, for example Agile, Area, Thomsons, Minutes, Sample and
		/// Mass.
		/// </summary>
		[DisplayTextResourceAttribute("ChromatographyType_None" )]       None      = 0,
		[DisplayTextResourceAttribute("ChromatographyType_LC" )]         LC        = 1,
		[DisplayTextResourceAttribute("ChromatographyType_GC" )]         GC        = 2,
		[DisplayTextResourceAttribute("ChromatographyType_CE" )]         CE        = 3
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum QuantitationMode {
		[DisplayTextResourceAttribute("QuantitationMode_Area")]      Area      = 0,
		[DisplayTextResourceAttribute("QuantitationMode_Height")]    Height    = 1
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum MZDeltaUnits {
		[DisplayTextResourceAttribute("MZDeltaUnits_Thomsons") ]     Thomsons  = 0,
		[DisplayTextResourceAttribute("MZDeltaUnits_PPM" )]          PPM       = 1,
		[DisplayTextResourceAttribute("MZDeltaUnits_Percent" )]      Percent   = 2
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum RTRecognitionWindowUnits {
		[DisplayTextResourceAttribute("RTRecognitionWindowUnits_Minutes" )]  Minutes   = 0,
		[DisplayTextResourceAttribute("RTRecognitionWindowUnits_Percent" )]  Percent   = 1
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum SmoothingType {
		[DisplayTextResourceAttribute("SmoothingType_None")]          None      = 0,
		[DisplayTextResourceAttribute("SmoothingType_Gaussian" )]     Gaussian  = 1,
		/// <summary>
		/// The resource keys are separate strings from the identifiers, for example
		/// SmoothingType_SG23 for SavitzkyGolay23. Renaming a member does not rename its key, and
		/// the key must keep matching an entry in the resource set.
		/// </summary>
		[DisplayTextResourceAttribute("SmoothingType_SG23" )]         SavitzkyGolay23  = 2,
    [DisplayTextResourceAttribute("SmoothingType_SG45" )]         SavitzkyGolay45  = 3
  };
  
  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum PeakSelectionCriterion {
		[DisplayTextResourceAttribute("PeakSelectionCriterion_CloseRT" )]         CloseRT          = 0,
		[DisplayTextResourceAttribute("PeakSelectionCriterion_CloseRTQual" )]     CloseRTQual      = 1,
		[DisplayTextResourceAttribute("PeakSelectionCriterion_GreatestResponse" )]   GreatestResponse = 2,
    [DisplayTextResourceAttribute("PeakSelectionCriterion_GreatestQValue" )]   GreatestQValue = 3
  };
  
  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum CalibrationMode {
		[DisplayTextResourceAttribute("CalibrationMode_Average")]     Average     = 0,
		[DisplayTextResourceAttribute("CalibrationMode_Replace" )]    Replace     = 1,
		[DisplayTextResourceAttribute("CalibrationMode_NoUpdate" )]   NoUpdate    = 2
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum ScanType {
		[DisplayTextResourceAttribute("ScanType_MRM" )]            MRM        = 0,
		[DisplayTextResourceAttribute("ScanType_NeutralLoss" )]    NeutralLoss = 1,
		[DisplayTextResourceAttribute("ScanType_NeutralGain" )]    NeutralGain = 2,
		[DisplayTextResourceAttribute("ScanType_ProductIon" )]     ProductIon = 3,
		[DisplayTextResourceAttribute("ScanType_PrecursorIon" )]   PrecursorIon = 4,
		[DisplayTextResourceAttribute("ScanType_Ms1Scan" )]        Ms1Scan    = 5,
		[DisplayTextResourceAttribute("ScanType_Ms2Scan" )]        Ms2Scan    = 6,
		[DisplayTextResourceAttribute("ScanType_Ms1SIM" )]         Ms1SIM     = 7,
		[DisplayTextResourceAttribute("ScanType_Ms2SIM" )]         Ms2SIM     = 8
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum CalibrationType {
		[DisplayTextResourceAttribute("CalibrationType_Method" )]          Method       = 0,
		[DisplayTextResourceAttribute("CalibrationType_Calibration" )]    Calibration  = 1,
		[DisplayTextResourceAttribute("CalibrationType_QC" )]              QC           = 2,
		[DisplayTextResourceAttribute("CalibrationType_CC" )]              CC           = 3,
		[DisplayTextResourceAttribute("CalibrationType_ZeroStandard" )]   ZeroStandard = 4
  };
  
  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum BracketingType {
    [DisplayTextResourceAttribute("BracketingType_None" )]             None              = 0,
    [DisplayTextResourceAttribute("BracketingType_Overlapped" )]       Overlapped        = 1,
    [DisplayTextResourceAttribute("BracketingType_StandardAddition" )] StandardAddition  = 2
  };

  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum SampleType {
    [DisplayTextResourceAttribute("SampleType_Sample" )]          Sample       = 0,
    [DisplayTextResourceAttribute("SampleType_Blank" )]           Blank        = 1,
    [DisplayTextResourceAttribute("SampleType_Calibration" )]     Calibration  = 2,
		/// <summary>
		/// SampleType and CalibrationType share the names Calibration, QC and CC but not their
		/// numbers: QC is 3 here and 2 in CalibrationType. Casting one enum to the other through
		/// its integer therefore does not map members by name.
		/// </summary>
		[DisplayTextResourceAttribute("SampleType_QC" )]              QC           = 3,
		[DisplayTextResourceAttribute("SampleType_CC" )]              CC           = 4,
		[DisplayTextResourceAttribute("SampleType_Double_Blank" )]    DoubleBlank  = 5,
    [DisplayTextResourceAttribute("SampleType_Matrix" )]          Matrix       = 6,
    [DisplayTextResourceAttribute("SampleType_Matrix_Dup" )]      MatrixDup    = 7,
    [DisplayTextResourceAttribute("SampleType_Matrix_Blank" )]    MatrixBlank  = 8,
    [DisplayTextResourceAttribute("SampleType_Tune_Check" )]      TuneCheck    = 9,
    /// <summary>
    /// Values run from 0 to 10 without gaps, so a range test of 0 through 10 covers every defined
    /// member.
    /// </summary>
    [DisplayTextResourceAttribute("SampleType_Response_Check" )]  ResponseCheck = 10  
  };
  
  [Serializable]
  [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
  public enum CompoundType {
    [DisplayTextResourceAttribute("CompoundType_Target" )]              Target        = 0,
    [DisplayTextResourceAttribute("CompoundType_ISTD" )]                ISTD          = 1,
    [DisplayTextResourceAttribute("CompoundType_Surrogate" )]           Surrogate     = 2,
    [DisplayTextResourceAttribute("CompoundType_Matrix_Spike" )]        MatrixSpike   = 3 
  };

  /// <summary>
  /// The power-of-two values let states combine bitwise; for example, CompoundsDefined |
  /// QualifiersDefined is 0x0005. CreatedEmpty is zero, so it means no bits set, and
  /// HasFlag(CreatedEmpty) is true for every value. Unlike the option enums, this type carries no
  /// display-text keys.
  /// </summary>
  [Flags, Serializable]
  public enum MethodState : uint {
    CreatedEmpty = 0x0000,
    CompoundsDefined = 0x0001,
    ISTDsDefined = 0x0002,
    QualifiersDefined = 0x0004,
    CalibrationDefined = 0x0008
  };

  /// <summary>
  /// Processing state of a batch.
  /// </summary>
  public enum BatchState {
    /// <summary>
    /// This enum has no Serializable mark, explicit values or display keys, so Initial is 0 and
    /// ResultsDirty is 3 by declaration order.
    /// </summary>
    Initial, Processed, ResultsCleaned, ResultsDirty
  };

  public interface INumericFormat {
    /// <summary>
    /// Returns the format string for numbers of the given category, so callers can format each
    /// column kind without knowing the implementation.
    /// </summary>
    string GetFormat(NumericColumnCategory category);
  }

	public enum NumericColumnCategory {
		/// <summary>
		/// Implicit values run from Mass at 0 to Unknown at 17 across eighteen members. Inserting a
		/// category anywhere before Unknown shifts the numbers of all later members.
		/// </summary>
		Mass, Time, RsdRatio, Rsd, R2, SignalToNoise, Concentration, Volume, Response, AreaHeight, 
		Height, Factor, GeneralAmount, Instrument, Counter, QualifierRange, Full, Unknown
	};
}
