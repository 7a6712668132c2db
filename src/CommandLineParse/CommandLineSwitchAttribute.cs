namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    using System;

    /// <summary>
    /// Marks a public field or property as the target of a command line switch.
    /// The switch with key "" takes the bare command line parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CommandLineSwitchAttribute : Attribute
    {
        private string m_key;
        private string m_description;
        /// <summary>
        /// Null unless set through the named argument.
        /// </summary>
        private string m_parameterName;
        /// <summary>
        /// Defaults to no flags, which Notify treats as a switch needing no value: a bare switch
        /// sets a bool to true and leaves members of other types unchanged.
        /// </summary>
        private CommandLineParameterType m_parameterType;
        /// <summary>
        /// False unless set, so switches are listed by default.
        /// </summary>
        private bool m_hidden;

        /// <summary>
        /// Creates the switch attribute.
        /// </summary>
        /// <param name="key">Switch name, without '/' or '-'.</param>
        /// <param name="description">Resource key of the description, or the description itself.</param>
        public CommandLineSwitchAttribute(string key, string description)
        {
            m_key = key;
            m_description = description;
        }

        /// <summary>
        /// Switch name.
        /// </summary>
        public string Key
        {
            get { return m_key; }
        }

        /// <summary>
        /// Resource key of the description, or the description itself.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Name of the switch's parameter, as the help listing shows it.
        /// </summary>
        public string ParameterName
        {
            get { return m_parameterName; }
            set { m_parameterName = value; }
        }

        /// <summary>
        /// How the switch takes its parameter.
        /// </summary>
        public CommandLineParameterType ParameterType
        {
            get { return m_parameterType; }
            set { m_parameterType = value; }
        }

        /// <summary>
        /// True to leave the switch out of the help listing.
        /// </summary>
        public bool Hidden
        {
            get { return m_hidden; }
            set { m_hidden = value; }
        }
    }
}
