namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Defines the names to use for localized resources for this project.
    /// These name strings occur in multiple locations, including the Class constructors,
    /// the resource (.resx) files, and localization code in LoadResources().
    /// </summary>
    class ResourceDef
    {
        /// <summary>
        /// Make this property public/internal to enable localization.
        /// </summary>
        internal const string ResourceName = "Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources";
    }
}
