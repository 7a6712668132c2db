namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Provides user-modifiable settings for data access.
    /// </summary>
    public class DataAccessConfig
    {
        private const string GroupName = "AppLogic";
        private const string SectionName = "DataAccess";

        private class SettingName
        {
            internal const string UseOldDataAccess = "UseOldDataAccess";
            internal const string UseIndexedDataAccess = "UseIndexedDataAccess";
            internal const string UseProfileData = "UseProfileData";
            internal const string DataAccessMultiplier = "DataAccessMultiplier";
            internal const string MaxQuantMemoryBytes = "MaxQuantMemoryBytes";
        }

        /// <summary>
        /// Both access flags default to true and are read independently. Nothing here makes them
        /// exclusive, so callers decide what having both set means.
        /// </summary>
        private const bool DEFAULT_USE_OLD_DATA_ACCESS = true;
        private const bool DEFAULT_USE_INDEXED_DATA_ACCESS = true;
        private const bool DEFAULT_USE_PROFILE_DATA = false;
        /// <summary>
        /// One million, typed double so the double overload of GetLocalValue reads the setting.
        /// </summary>
        private const double DEFAULT_DATA_ACCESS_MULTIPLIER = 1000000;
        /// <summary>
        /// 200*1024*1024 = 209,715,200 bytes. The product is computed in int and then widened to
        /// long. A factor above 2047 would overflow int, which a constant expression reports as a
        /// compile error, so a larger default needs a long operand such as 1024L.
        /// </summary>
        private const long DEFAULT_MAX_QUANT_MEMORY_BYTES = 200*1024*1024;

        /// <summary>
        /// Gets a user configured Indexed Data Access flag.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, true is returned.</value>
        public static bool UseIndexedDataAccess
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.UseIndexedDataAccess, DEFAULT_USE_INDEXED_DATA_ACCESS);
            }
        }
        /// <summary>
        /// Gets a user configured Old Data Access flag.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, true is returned.</value>
        public static bool UseOldDataAccess
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.UseOldDataAccess, DEFAULT_USE_OLD_DATA_ACCESS);
            }
        }
        /// <summary>
        /// Gets a user configured Profile Data Access flag.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, false is returned.</value>
        public static bool UseProfileData
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.UseProfileData, DEFAULT_USE_PROFILE_DATA);
            }
        }
        /// <summary>
        /// Gets the user configured Data Access Multiplier.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, 1000000 is returned.</value>
        public static double DataAccessMultiplier
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.DataAccessMultiplier, DEFAULT_DATA_ACCESS_MULTIPLIER);
            }
        }
        /// <summary>
        /// Gets the user configured maximum memory available to the Quant engine
        /// when performing data accesses.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, 200*1024*1024 is returned.</value>
        public static long MaxQuantMemoryBytes
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.MaxQuantMemoryBytes, DEFAULT_MAX_QUANT_MEMORY_BYTES);
            }
        }
    }
}
