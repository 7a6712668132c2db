namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    using Agilent.MassSpectrometry.CoreDefinitions;

    /// <summary>
    /// Defines the mode of uncertainty.
    /// </summary>
    [DisplayTextResourceAssemblyAttribute("Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties.Resources")]
    public enum UncertaintyMode
    {
        /// <summary>
        /// The uncertainty is with relative percent difference mode;
        /// </summary>
        [DisplayTextResourceAttribute("UncertaintyMode_Relative")]
        Relative,

        /// <summary>
        /// The uncertainty is with absolute difference mode.
        /// </summary>
        [DisplayTextResourceAttribute("UncertaintyMode_Absolute")]
        Absolute,
    }
}
