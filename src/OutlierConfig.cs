namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
	/// <summary>
	/// Provides user-modifiable settings for outliers.
	/// </summary>
	public class OutlierConfig
	{
		/// <summary>
		/// Settings here are read with the same group as the other config classes, under their own
		/// section.
		/// </summary>
		private const string GroupName = "AppLogic";
		/// <summary>
		/// RetentionTimeWindow in this section is a different setting from
		/// QuantitationConfig.RetentionTimeWindow. The key is the same but the section differs, and
		/// the defaults are 10 and 2.
		/// </summary>
		private const string SectionName = "OutlierSetup";

		private class SettingName
		{
			internal const string AccuracyMaxPercentDeviation = "AccuracyMaxPercentDeviation";
			internal const string QualifierRatioUncertainty = "QualifierRatioUncertainty";
			internal const string UncertaintyMode = "UncertaintyMode";
			internal const string RetentionTimeWindow = "RetentionTimeWindow";
			internal const string RetentionTimeWindowUnits = "RetentionTimeWindowUnits";
			internal const string RelativeRetentionTimeWindow = "RelativeRetentionTimeWindow";
		}

		private const double DEFAULT_ACCURACY_MAX_PERCENT_DEVIATION = 20;
		/// <summary>
		/// The uncertainty value and UncertaintyMode are separate keys. If only one is configured,
		/// it is paired with the other's default.
		/// </summary>
		private const double DEFAULT_QUALIFIER_RATIO_UNCERTAINTY = 20;
		private const string DEFAULT_UNCERTAINTY_MODE = "Relative";
		/// <summary>
		/// The window and its units fall back independently. A configured window of 10 still uses
		/// "Percent" unless the units are configured too.
		/// </summary>
		private const double DEFAULT_RETENTION_TIME_WINDOW = 10;
		private const string DEFAULT_RETENTION_TIME_WINDOW_UNITS = "Percent";
		/// <summary>
		/// This setting has its own key and default, independent of RetentionTimeWindow and its
		/// units.
		/// </summary>
		private const double DEFAULT_RELATIVE_RETENTION_TIME_WINDOW = 10;

		/// <summary>
		/// Gets the user configured Accuracy Max Percent Deviation.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 20 is returned.</value>
		public static double AccuracyMaxPercentDeviation
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.AccuracyMaxPercentDeviation, DEFAULT_ACCURACY_MAX_PERCENT_DEVIATION);
			}
		}

		/// <summary>
		/// Gets the user configured Qualifier Ratio Uncertainty.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 20 is returned.</value>
		public static double QualifierRatioUncertainty
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.QualifierRatioUncertainty, DEFAULT_QUALIFIER_RATIO_UNCERTAINTY);
			}
		}

		/// <summary>
		/// Gets the user configured Uncertainty Mode.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Relative" is returned.</value>
		public static string UncertaintyMode
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.UncertaintyMode, DEFAULT_UNCERTAINTY_MODE);
			}
		}
		/// <summary>
		/// Gets the user configured RetentionTimeWindow.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 10 is returned.</value>
		public static double RetentionTimeWindow
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.RetentionTimeWindow, DEFAULT_RETENTION_TIME_WINDOW);
			}
		}
		/// <summary>
		/// Gets the user configured RetentionTimeWindow Units.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, "Percent" is returned.</value>
		public static string RetentionTimeWindowUnits
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.RetentionTimeWindowUnits, DEFAULT_RETENTION_TIME_WINDOW_UNITS);
			}
		}
		/// <summary>
		/// Gets the user configured RelativeRetentionTimeWindow.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is 
		/// used. Otherwise, 10 is returned.</value>
		public static double RelativeRetentionTimeWindow
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.RelativeRetentionTimeWindow, DEFAULT_RELATIVE_RETENTION_TIME_WINDOW);
			}
		}
	}
}
