namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Settings for serial dilution. Each property reads one key from the "SerialDilution" section
    /// and falls back to its constant default.
    /// </summary>
    public class SerialDilutionConfig
    {
        private const string GroupName = "AppLogic";
        private const string SectionName = "SerialDilution";

        private class SettingName
        {
            internal const string NumSerialDilutionLevels = "NumSerialDilutionLevels";
            internal const string DilutionPattern = "DilutionPattern";
            internal const string HighestLevelConcentration = "HighestLevelConcentration";
            internal const string LevelNamePrefix = "LevelNamePrefix";
            internal const string LevelNameFormat = "LevelNameFormat";
            internal const string PredefinedDilutionPatterns = "PredefinedDilutionPatterns";
        }

        /// <summary>
        /// Typed short, so the setting is read through the short overload.
        /// </summary>
        private const short DEFAULT_NUMBER_OF_SERIAL_DILUTION_LEVELS = 6;
        /// <summary>
        /// With a null default, DilutionPattern is null when unconfigured, so callers need a null
        /// check.
        /// </summary>
        private const string DEFAULT_DILUTION_PATTERN = null;
        private const double DEFAULT_HIGHEST_LEVEL_CONCENTRATION = 100.0;
        private const string DEFAULT_LEVEL_NAME_PREFIX = "";
        /// <summary>
        /// Standard .NET general format with four significant digits: 12.3456 formats as "12.35"
        /// and 123456 as "1.235E+05".
        /// </summary>
        private const string DEFAULT_LEVEL_NAME_FORMAT = "G4";
        /// <summary>
        /// Four patterns in one string, separated by spaces. Within a pattern, parts are separated
        /// by colons, and "1:2:5" shows a pattern may have more than two parts.
        /// </summary>
        private const string DEFAULT_PRE_DEFINED_DILUTION_PATTERNS = "1:2 1:5 1:10 1:2:5";

        /// <summary>
        /// Gets the user configured Number of Serial Dilution Levels.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is
        /// used. Otherwise, 6 is returned.</value>
        public static short NumSerialDilutionLevels
        {
            get
            {
                // Each access calls GetLocalValue again; nothing is cached in this class.
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.NumSerialDilutionLevels, DEFAULT_NUMBER_OF_SERIAL_DILUTION_LEVELS);
            }
        }

        /// <summary>
        /// Gets the user configured Serial Dilution Pattern.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is
        /// used. Otherwise, null is returned.</value>
        public static string DilutionPattern
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.DilutionPattern, DEFAULT_DILUTION_PATTERN);
            }
        }

        /// <summary>
        /// Gets the user configured Highest Level Concentration.
        /// </summary>
        /// <value>If the user has configured a valued for this flag, this value is
        /// used. Otherwise, 100.0 is returned.</value>
        public static double HighestLevelConcentration
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.HighestLevelConcentration, DEFAULT_HIGHEST_LEVEL_CONCENTRATION);
            }
        }

        /// <summary>
        /// Gets the user configured Serial Dilution Level Name Prefix.
        /// </summary>
        /// <value>If the user has configured a valued for this flag, this value is
        /// used. Otherwise, "" is returned.</value>
        public static string LevelNamePrefix
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.LevelNamePrefix, DEFAULT_LEVEL_NAME_PREFIX);
            }
        }

        /// <summary>
        /// Gets the user configured Serial Dilution Level name format.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is
        /// used. Otherwise, "G4" is returned.</value>
        public static string LevelNameFormat
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.LevelNameFormat, DEFAULT_LEVEL_NAME_FORMAT);
            }
        }

        /// <summary>
        /// Gets the user configured Serial Dilution Pre-Defined Dilution Patterns.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is
        /// used. Otherwise, "1:2 1:5 1:10 1:2:5" is returned.</value>
        public static string PredefinedDilutionPatterns
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.PredefinedDilutionPatterns, DEFAULT_PRE_DEFINED_DILUTION_PATTERNS);
            }
        }

    }
}
