namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    using System;

    /// <summary>
    /// Gives a command line switch a short form; one member may have several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class CommandLineSwitchAliasAttribute : Attribute
    {
        /// <summary>
        /// Each alias on a member is a separate attribute instance. The text is kept exactly as
        /// given, with no trimming or case change.
        /// </summary>
        private string m_alias;

        /// <summary>
        /// Creates the alias attribute.
        /// </summary>
        /// <param name="alias">Short form, without '/' or '-'.</param>
        public CommandLineSwitchAliasAttribute(string alias)
        {
            m_alias = alias;
        }

        /// <summary>
        /// Short form of the switch.
        /// </summary>
        public string Alias
        {
            get { return m_alias; }
        }
    }
}
