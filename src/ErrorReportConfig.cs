namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
	/// <summary>
	/// Provides user-modifiable settings for error reporting.
	/// </summary>
	public class ErrorReportConfig
	{
		/// <summary>
		/// The section name and key strings together locate each stored setting. Renaming either
		/// changes which entry is read.
		/// </summary>
		private const string GroupName = "AppLogic";
		private const string SectionName = "ErrorReporting";

		private class SettingName
		{
			internal const string ErrorReportingEnabled = "ErrorReportingEnabled";
			internal const string DumpLogOnNormalExit = "DumpLogOnNormalExit";
			internal const string EmailAddress = "EmailAddress";
		}

		/// <summary>
		/// Reporting defaults to on and log dumping on normal exit defaults to off. The flags are
		/// separate keys, so either can be configured without the other.
		/// </summary>
		private const bool DEFAULT_ERROR_REPORTING_ENABLED = true;
		private const bool DEFAULT_DUMP_LOG_ON_NORMAL_EXIT = false;
		private const string DEFAULT_EMAIL_ADDRESS = "error_reports@quant.example";

		/// <summary>
		/// Gets a user configured Error Reporting enabled flag.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, true is returned.</value>
		public static bool ErrorReportingEnabled
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.ErrorReportingEnabled, DEFAULT_ERROR_REPORTING_ENABLED);
			}
		}
		/// <summary>
		/// Gets a user configured Dump Log on Normal Exit flag.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, false is returned.</value>
		public static bool DumpLogOnNormalExit
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.DumpLogOnNormalExit, DEFAULT_DUMP_LOG_ON_NORMAL_EXIT);
			}
		}

		/// <summary>
		/// Gets the user configured Email Address string.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, the default error report address is returned.</value>
		public static string EmailAddress
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.EmailAddress, DEFAULT_EMAIL_ADDRESS);
			}
		}
	}
}
