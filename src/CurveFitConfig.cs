using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Provides user-modifiable settings for curve fit.
    /// </summary>
    public class CurveFitConfig
    {
        /// <summary>
        /// Every getter passes GroupName and SectionName with its own key, so changing either
        /// string changes where all six settings are read from.
        /// </summary>
        private const string GroupName = "AppLogic";
        private const string SectionName = "CurveFit";

        /// <summary>
        /// Key strings passed to AppLogicConfiguration. Each equals its property name, and renaming
        /// one changes which stored value is looked up.
        /// </summary>
        private class SettingName
        {
            internal const string CurveFitType = "CurveFitType";
            internal const string CurveFitOrigin = "CurveFitOrigin";
            internal const string CurveFitWeight = "CurveFitWeight";
            internal const string FitCoeffFormat = "FitCoeffFormat";
            internal const string FitCoeffFormatSmall = "FitCoeffFormatSmall";
            internal const string MaxOutlierCount = "MaxOutlierCount";
        }

        private const string DEFAULT_CURVE_FIT_TYPE = "fitLinear";
        private const string DEFAULT_CURVE_FIT_ORIGIN = "originForce";
        private const string DEFAULT_CURVE_FIT_WEIGHT = "weightEqual";
        /// <summary>
        /// Standard .NET fixed-point format with six decimals. 1.5 prints as "1.500000", but
        /// 0.0000001234 prints as "0.000000", so very small coefficients show as zero. The exponent
        /// format below keeps them visible.
        /// </summary>
        private const string DEFAULT_FIT_COEFF_FORMAT = "F6";
        /// <summary>
        /// Exponent format with six decimals: 0.0000001234 prints as "1.234000E-007".
        /// </summary>
        private const string DEFAULT_FIT_COEFF_FORMAT_SMALL = "E6";
        /// <summary>
        /// Typed short, so the short overload of GetLocalValue is bound and the setting is read as
        /// a short.
        /// </summary>
        private const short DEFAULT_MAX_OUTLIER_COUNT = 3;

        /// <summary>
        /// Gets the user configured Curve Fit type.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, "fitLinear" is returned.</value>
        public static string CurveFitType
        {
            // Nothing is cached in this class; each access calls GetLocalValue again.
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.CurveFitType, DEFAULT_CURVE_FIT_TYPE);
            }
        }

        /// <summary>
        /// Gets the user configured Curve Fit Origin.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, "originForce" is returned.</value>
        public static string CurveFitOrigin
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.CurveFitOrigin, DEFAULT_CURVE_FIT_ORIGIN);
            }
        }

        /// <summary>
        /// Gets the user configured Curve Fit Weight.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, "weightEqual" is returned.</value>
        public static string CurveFitWeight
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.CurveFitWeight, DEFAULT_CURVE_FIT_WEIGHT);
            }
        }

        /// <summary>
        /// Gets the format type for printing fit coefficients for curve fits.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, "F6" is returned.</value>
        public static string FitCoeffFormat
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.FitCoeffFormat, DEFAULT_FIT_COEFF_FORMAT);
            }
        }
        /// <summary>
        /// Gets the format type for printing small fit coefficients.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, "E6" is returned.</value>
        public static string FitCoeffFormatSmall
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.FitCoeffFormatSmall, DEFAULT_FIT_COEFF_FORMAT_SMALL);
            }
        }

        /// <summary>
        /// Gets the maximum number of outliers to removed from a curve fit
        /// calculation series.
        /// </summary>
        /// <value>If the user has configured a value for this flag, this value is 
        /// used. Otherwise, 3 is returned.</value>
        public static short MaxOutlierCount
        {
            get
            {
                return AppLogicConfiguration.GetLocalValue(GroupName, SectionName,
                    SettingName.MaxOutlierCount, DEFAULT_MAX_OUTLIER_COUNT);
            }
        }
    }
}
