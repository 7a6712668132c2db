namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    using Agilent.MassSpectrometry.CoreDefinitions;

    /// <summary>
    /// Enum that defines the mode of IS calculation.
    /// </summary>
    [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
    public enum StandardMode
    {
        /// <summary>
        /// Internal Standard / Surrogate.
        /// </summary>
        [DisplayTextResourceAttribute("StandardMode_IStd")]
        IStd,

        /// <summary>
        /// External Standard.
        /// </summary>
        [DisplayTextResourceAttribute("StandardMode_EStd")]
        EStd,
    }
}
