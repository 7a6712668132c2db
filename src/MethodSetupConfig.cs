using System;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
	/// <summary>
	/// Provides user-modifiable settings for method setup.
	/// </summary>
	public class MethodSetupConfig
	{
		/// <summary>
		/// The section name keeps these keys apart from keys with the same name in other sections,
		/// such as RetentionTimeWindow elsewhere.
		/// </summary>
		private const string GroupName = "AppLogic";
		private const string SectionName = "MethodSetup";

		/// <summary>
		/// Keys are matched by their string value, so the property order below need not follow this
		/// list.
		/// </summary>
		private class SettingName
		{
			internal const string ScanMode = "ScanMode";
			internal const string NonTandemScanMode = "NonTandemScanMode";
			internal const string ISTDConcentration = "ISTDConcentration";
			internal const string MzExtractionWindowLeft = "MzExtractionWindowLeft";
			internal const string MzExtractionWindowRight = "MzExtractionWindowRight";
			internal const string MzExtractionWindowUnits = "MzExtractionWindowUnits";
			internal const string TofMzExtractionWindowLeft = "TofMzExtractionWindowLeft";
			internal const string TofMzExtractionWindowRight = "TofMzExtractionWindowRight";
			internal const string TofMzExtractionWindowUnits = "TofMzExtractionWindowUnits";
			internal const string DefaultIntegratorForLC = "DefaultIntegratorForLC";
			internal const string DefaultIntegratorForGC = "DefaultIntegratorForGC";
			internal const string MinDataCountForMsMsIntegrator = "MinDataCountForMsMsIntegrator";
			internal const string MinDataCountForMsIntegrator = "MinDataCountForMsIntegrator";
			internal const string TimeReferenceFlag = "TimeReferenceFlag";
			internal const string NoiseAlgorithmType = "NoiseAlgorithmType";
			internal const string NoiseStandardDeviationMultiplier = "NoiseStandardDeviationMultiplier";
			internal const string RTAverageWeightFactor = "RTAverageWeightFactor";
			internal const string LibraryPath = "LibraryPath";
		}

		private const string DEFAULT_SCAN_MODE = "MRM";
		private const string DEFAULT_NON_TANDEM_SCAN_MODE = "Ms1Scan";
		private const double DEFAULT_ISTD_CONCENTRATION = 20;
		/// <summary>
		/// The left and right windows default to different widths, 0.3 and 0.7, so callers cannot
		/// assume a symmetric window.
		/// </summary>
		private const double DEFAULT_MZ_EXTRACTION_WINDOW_LEFT = 0.3;
		private const double DEFAULT_MZ_EXTRACTION_WINDOW_RIGHT = 0.7;
		/// <summary>
		/// Units are a separate key with their own default. A user who sets only the window values
		/// keeps the default units, and the other way round.
		/// </summary>
		private const string DEFAULT_MZ_EXTRACTION_WINDOW_UNITS = "Thomson";
		/// <summary>
		/// TOF windows default to 20 on each side in "PPM". At m/z 500 that is 500 × 20 / 1,000,000
		/// = 0.01.
		/// </summary>
		private const double DEFAULT_TOF_MZ_EXTRACTION_WINDOW_LEFT = 20;
		private const double DEFAULT_TOF_MZ_EXTRACTION_WINDOW_RIGHT = 20;
		private const string DEFAULT_TOF_MZ_EXTRACTION_WINDOW_UNITS = "PPM";
		/// <summary>
		/// The LC and GC integrators are separate keys that share the default "Agile".
		/// QuantitationConfig.IntegratorChoice is a third key with the same default.
		/// </summary>
		private const string DEFAULT_INTEGRATOR_FOR_LC = "Agile";
		private const string DEFAULT_INTEGRATOR_FOR_GC = "Agile";
		/// <summary>
		/// Typed short, so these keys are read through the short overload. The MS/MS default, 70,
		/// is lower than the MS default, 130.
		/// </summary>
		private const short DEFAULT_MIN_DATA_COUNT_FOR_MSMS_INTEGRATOR = 70;
		private const short DEFAULT_MIN_DATA_COUNT_FOR_MS_INTEGRATOR = 130;
		private const bool DEFAULT_TIME_REFERENCE_FLAG = false;
		/// <summary>
		/// The algorithm name and the multiplier below are separate keys, each falling back to its
		/// own default.
		/// </summary>
		private const string DEFAULT_NOISE_ALGORITHM_TYPE = "RMS";
		private const double DEFAULT_NOISE_STDDEV_MULTIPLIER = 5;
		private const double DEFAULT_RT_AVERAGE_WEIGHT_FACTOR = 0.25;
		/// <summary>
		/// With a null default, an unconfigured LibraryPath reaches callers as null, so they must
		/// handle null before using it as a path.
		/// </summary>
		private const string DEFAULT_LIBRARY_PATH = null;


		/// <summary>
		/// Gets the user configured scan mode.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "MRM" is returned.</value>
		public static string ScanMode
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.ScanMode, DEFAULT_SCAN_MODE);
			}
		}

		/// <summary>
		/// Gets the user configured non-tandem scan mode.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Ms1Scan" is returned.</value>
		public static string NonTandemScanMode
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.NonTandemScanMode, DEFAULT_NON_TANDEM_SCAN_MODE);
			}
		}

		/// <summary>
		/// Gets the user configured Internal Standard Concentration.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 20 is returned.</value>
		public static double ISTDConcentration
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.ISTDConcentration, DEFAULT_ISTD_CONCENTRATION);
			}
		}

		/// <summary>
		/// Gets the user configured left Extraction Window.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 0.3 is returned.</value>
		public static double MzExtractionWindowLeft
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.MzExtractionWindowLeft, DEFAULT_MZ_EXTRACTION_WINDOW_LEFT);
			}
		}

		/// <summary>
		/// Gets the user configured right Extraction Window.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 0.7 is returned.</value>
		public static double MzExtractionWindowRight
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.MzExtractionWindowRight, DEFAULT_MZ_EXTRACTION_WINDOW_RIGHT);
			}
		}

		/// <summary>
		/// Gets the user configured Extraction Window Units.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Thomson" is returned.</value>
		public static string MzExtractionWindowUnits
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.MzExtractionWindowUnits, DEFAULT_MZ_EXTRACTION_WINDOW_UNITS);
			}
		}
		/// <summary>
		/// Gets the user configured left TOF Extraction Window.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 20 is returned.</value>
		public static double TofMzExtractionWindowLeft
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.TofMzExtractionWindowLeft, DEFAULT_TOF_MZ_EXTRACTION_WINDOW_LEFT);
			}
		}

		/// <summary>
		/// Gets the user configured right TOF Extraction Window.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 20 is returned.</value>
		public static double TofMzExtractionWindowRight
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.TofMzExtractionWindowRight, DEFAULT_TOF_MZ_EXTRACTION_WINDOW_RIGHT);
			}
		}

		/// <summary>
		/// Gets the user configured TOF Extraction Window Units.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "PPM" is returned.</value>
		public static string TofMzExtractionWindowUnits
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.TofMzExtractionWindowUnits, DEFAULT_TOF_MZ_EXTRACTION_WINDOW_UNITS);
			}
		}

		/// <summary>
		/// Gets the user configured minimum number of points for MS/MS peak integrator.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 70 is returned.</value>
		public static short MinDataCountForMsMsIntegrator
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.MinDataCountForMsMsIntegrator, DEFAULT_MIN_DATA_COUNT_FOR_MSMS_INTEGRATOR);
			}
		}

		/// <summary>
		/// Gets the user configured peak integrator for LC data.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Agile" is returned.</value>
		public static string DefaultIntegratorForLC
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.DefaultIntegratorForLC, DEFAULT_INTEGRATOR_FOR_LC);
			}
		}

		/// <summary>
		/// Gets the user configured peak integrator for GC data.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Agile" is returned.</value>
		public static string DefaultIntegratorForGC
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.DefaultIntegratorForGC, DEFAULT_INTEGRATOR_FOR_GC);
			}
		}

		/// <summary>
		/// Gets the user configured minimum number of points for integrator.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 130 is returned.</value>
		public static short MinDataCountForMsIntegrator
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.MinDataCountForMsIntegrator, DEFAULT_MIN_DATA_COUNT_FOR_MS_INTEGRATOR);
			}
		}

		/// <summary>
		/// Gets the user configured time reference flag.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, false is returned.</value>
		public static bool TimeReferenceFlag
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.TimeReferenceFlag, DEFAULT_TIME_REFERENCE_FLAG);
			}
		}

		/// <summary>
		/// Gets the user configured Noise Setup Algorithm.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "RMS" is returned.</value>
		public static string NoiseAlgorithmType
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.NoiseAlgorithmType, DEFAULT_NOISE_ALGORITHM_TYPE);
			}
		}

		/// <summary>
		/// Gets the user configured Noise Standard Deviation Multiplier.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 5 is returned.</value>
		public static double NoiseStandardDeviationMultiplier
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.NoiseStandardDeviationMultiplier, DEFAULT_NOISE_STDDEV_MULTIPLIER);
			}
		}

		/// <summary>
		/// Gets the user configured Retention Time Average Weight Factor.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 0.25 is returned.</value>
		public static double RTAverageWeightFactor
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.RTAverageWeightFactor, DEFAULT_RT_AVERAGE_WEIGHT_FACTOR);
			}
		}

		/// <summary>
		/// Gets the user configured library setup path.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, null is returned.</value>
		public static string LibraryPath
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.LibraryPath, DEFAULT_LIBRARY_PATH);
			}
		}
	}
}
