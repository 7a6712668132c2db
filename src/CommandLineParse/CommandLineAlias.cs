namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    /// <summary>
    /// A short form of a command line switch; what it is given goes to its switch.
    /// </summary>
    public class CommandLineAlias
    {
        private CommandLineSwitchAliasAttribute m_attribute;
        private CommandLineSwitch m_switch;

        /// <summary>
        /// Creates the alias of a switch.
        /// </summary>
        public CommandLineAlias(CommandLineSwitchAliasAttribute attribute, CommandLineSwitch switchObject)
        {
            m_attribute = attribute;
            m_switch = switchObject;
        }

        /// <summary>
        /// The alias attribute.
        /// </summary>
        public CommandLineSwitchAliasAttribute Attribute
        {
            get { return m_attribute; }
        }

        /// <summary>
        /// The switch this alias stands for.
        /// </summary>
        public CommandLineSwitch SwitchObject
        {
            get { return m_switch; }
        }

        /// <summary>
        /// Whether the switch was given on the command line.
        /// </summary>
        public bool Supplied
        {
            // Alias and switch share one state. Setting Supplied here marks the switch, and
            // AddValue stores on the switch, so both spellings collect into the same values.
            get { return m_switch.Supplied; }
            set { m_switch.Supplied = value; }
        }

        /// <summary>
        /// Adds a value to the switch.
        /// </summary>
        public void AddValue(string value)
        {
            m_switch.AddValue(value);
        }
    }
}
