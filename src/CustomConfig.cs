namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
	/// <summary>
	/// Provides user-modifiable settings for custom expression calculations.
	/// </summary>
	public class CustomConfig
	{
		/// <summary>
		/// The section name keeps these keys apart from keys with the same name in other sections
		/// of the same group.
		/// </summary>
		private const string GroupName = "AppLogic";
		private const string SectionName = "CustomExpressions";

		private class SettingName
		{
			internal const string ComponentConfigFile = "ComponentConfigFile";
			internal const string AssemblyName = "AssemblyName";
			internal const string ScriptFile = "ScriptFile";
			internal const string DebugScript = "DebugScript";
		}

		/// <summary>
		/// Defaults are bare file names with no folder. Turning them into a path is left to the
		/// callers.
		/// </summary>
		private const string DEFAULT_COMPONENT_CONFIG_FILE = "component.config.xml";
		private const string DEFAULT_ASSEMBLY_NAME = "CustomExpressions.dll";
		/// <summary>
		/// The default is a string constant, not null.
		/// </summary>
		private const string DEFAULT_SCRIPT_FILE = "";
		/// <summary>
		/// Typed bool, so the bool overload of GetLocalValue is bound.
		/// </summary>
		private const bool DEFAULT_DEBUG_SCRIPT = false;

		/// <summary>
		/// Gets the user configured component.config.xml file name.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, "component.config.xml" is returned.</value>
		public static string ComponentConfigFile
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.ComponentConfigFile, DEFAULT_COMPONENT_CONFIG_FILE);
			}
		}

		/// <summary>
		/// Gets the user configured custom expression assembly file name.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, "CustomExpressions.dll" is returned.</value>
		public static string AssemblyName
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.AssemblyName, DEFAULT_ASSEMBLY_NAME);
			}
		}

		/// <summary>
		/// Gets the user configured custom expression script file name.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, "" is returned.</value>
		public static string ScriptFile
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.ScriptFile, DEFAULT_SCRIPT_FILE);
			}
		}

		/// <summary>
		/// Gets a user configured value to determine if custom scripts are debugged or interpreted.
		/// </summary>
		/// <value>If the user has configured a value for this flag, this value is
		/// used. Otherwise, false is returned.</value>
		public static bool DebugScript
		{
			get
			{
				return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
					SettingName.DebugScript, DEFAULT_DEBUG_SCRIPT);
			}
		}
	}
}
