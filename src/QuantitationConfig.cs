using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
	/// <summary>
	/// Provides user-modifiable settings for integration.
	/// </summary>
	public class QuantitationConfig
	{
		private const string GroupName = "AppLogic";
		private const string SectionName = "Quantitation";

		private class SettingName
		{
			internal const string IntegratorChoice = "IntegratorChoice";
			internal const string IntegratorParameterFile = "IntegratorParameterFile";
			internal const string PeakFilterThreshold = "PeakFilterThreshold";
			internal const string PeakFilterThresholdValue = "PeakFilterThresholdValue";
			internal const string PeakFilterMaxPeakCount = "PeakFilterMaxPeakCount";
			/// <summary>
			/// Same key name as in OutlierConfig, but under the "Quantitation" section, so the two
			/// are separate settings.
			/// </summary>
			internal const string RetentionTimeWindow = "RetentionTimeWindow";
			/// <summary>
			/// Stored as text, not as a bool; QuantitateByHeight turns it into a flag.
			/// </summary>
			internal const string PeakAreaOrHeight = "PeakAreaOrHeight";
			internal const string UnitOfConcentration = "UnitOfConcentration";
			internal const string Multiplier = "Multiplier";
			internal const string PeakSelectionCriterion = "PeakSelectionCriterion";
		}

		private const string DEFAULT_INTEGRATOR_CHOICE = "Agile";
		private const string DEFAULT_INTEGRATOR_PARAMETER_FILE = "rtedefault.xml";
		private const string DEFAULT_PEAK_FILTER_THRESHOLD = "PeakAreaPctThreshold";
		private const double DEFAULT_PEAK_FILTER_THRESHOLD_VALUE = 5;
		private const int DEFAULT_PEAK_FILTER_MAX_PEAK_COUNT = 100;
		private const double DEFAULT_RETENTION_TIME_WINDOW = 2;
		private const string DEFAULT_PEAK_AREA_OR_HEIGHT = "Area";
		private const string DEFAULT_UNIT_OF_CONCENTRATION = "ng/ml";
		private const double DEFAULT_MULTIPLIER = 1;
		private const string DEFAULT_PEAK_SELECTION_CRITERION = "CloseRT";

		/// <summary>
		/// Runs once per process, before any member is first used. It reads the file named by
		/// IntegratorParameterFile from the folder holding this assembly. An exception here
		/// surfaces as TypeInitializationException and leaves the whole class unusable afterwards.
		/// </summary>
		static QuantitationConfig()
		{
			string codeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// Path.Combine returns the second argument unchanged when it is rooted. A configured
			// absolute path therefore replaces the assembly folder, while a bare name such as
			// "rtedefault.xml" is resolved beside the assembly.
			string integratorParameterFile = Path.Combine(codeFolder, IntegratorParameterFile);
			integratorParameters = AppLogicConfiguration.GetUserStringFromFile(integratorParameterFile, null);
		}

		/// <summary>
		/// Readonly and assigned only in the static constructor, so the text read at type
		/// initialization is kept for the life of the process.
		/// </summary>
		private static readonly string integratorParameters;

		/// <summary>
		/// Gets the user configured peak Integrator choice.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Agile" is returned.</value>
		public static string IntegratorChoice
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.IntegratorChoice, DEFAULT_INTEGRATOR_CHOICE);
			}
		}
		/// <summary>
		/// Gets the user configured peak Integrator parameter file.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "rtedefault.xml" is returned.</value>
		public static string IntegratorParameterFile
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.IntegratorParameterFile, DEFAULT_INTEGRATOR_PARAMETER_FILE);
			}
		}

		/// <summary>
		/// Gets the user configured Peak Filter Threshold criteria.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "PeakAreaPctThreshold" is returned.</value>
		public static string PeakFilterThreshold
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.PeakFilterThreshold, DEFAULT_PEAK_FILTER_THRESHOLD);
			}
		}

		/// <summary>
		/// Gets the user configured Peak Filter Threshold.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 5 is returned.</value>
		public static double PeakFilterThresholdValue
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.PeakFilterThresholdValue, DEFAULT_PEAK_FILTER_THRESHOLD_VALUE);
			}
		}

		/// <summary>
		/// Gets the user configured highest acceptable number of peaks above peak filter threshold
        /// to avoid that the integrator accepts a wrong peak just because the true peak is not clearly visible.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 100 is returned.</value>
        public static int PeakFilterMaxPeakCount
		{
			get
			{
				// The int default is cast to short so the short overload of GetLocalValue is
				// bound. Its result is widened back to int, and 100 is well inside short's limit
				// of 32767.
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.PeakFilterMaxPeakCount, (short)DEFAULT_PEAK_FILTER_MAX_PEAK_COUNT);
			}
		}

		/// <summary>
		/// Gets the user configured peak Integrator parameter string.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "rtedefault.xml" is used and returned.</value>
		public static string IntegratorParameters
		{
			get
			{
				// Returns the text captured at type initialization. Changes to
				// IntegratorParameterFile after that are not picked up.
				return integratorParameters;
			}
		}

		/// <summary>
		/// Gets the user configured Retention Time Window.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 2 is returned.</value>
		public static double RetentionTimeWindow
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.RetentionTimeWindow, DEFAULT_RETENTION_TIME_WINDOW);
			}
		}

		/// <summary>
		/// Gets the user configured Quantitate By Height flag.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, false is returned.</value>
		public static bool QuantitateByHeight
		{
			get
			{
				// Any casing of "height" gives true, and "Area" or any other text gives false. The
				// invariant culture matters here: under Turkish casing rules, "HEIGHT" lowers with
				// a dotless ı and would fail the comparison.
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.PeakAreaOrHeight, DEFAULT_PEAK_AREA_OR_HEIGHT).ToLower(CultureInfo.InvariantCulture) == "height";
			}
		}
		/// <summary>
		/// Gets the user configured Unit of Concentration string.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "ng/ml" is returned.</value>
		public static string UnitOfConcentration
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.UnitOfConcentration, DEFAULT_UNIT_OF_CONCENTRATION);
			}
		}
		/// <summary>
		/// Gets the user configured concentration multiplier.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 1 is returned.</value>
		public static double Multiplier
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.Multiplier, DEFAULT_MULTIPLIER);
			}
		}

        /// <summary>
        /// Gets a user configured Peak Selection Criterion.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is
        /// used. Otherwise, "CloseRT" is returned.</value>
        public static string PeakSelectionCriterion
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.PeakSelectionCriterion, DEFAULT_PEAK_SELECTION_CRITERION);
            }
        }
	}
}
