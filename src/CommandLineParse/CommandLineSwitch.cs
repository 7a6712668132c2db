namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// A command line switch: its attribute, the member it fills and the values given for it.
    /// </summary>
    public class CommandLineSwitch
    {
        private CommandLineSwitchAttribute m_attribute;
        private MemberInfo m_member;
        private bool m_supplied;
        /// <summary>
        /// Values are kept in the order they were added. A single-valued member uses only the last
        /// one.
        /// </summary>
        private List<string> m_values = new List<string>();

        /// <summary>
        /// Creates the switch of a public field or property.
        /// </summary>
        public CommandLineSwitch(CommandLineSwitchAttribute attribute, MemberInfo member)
        {
            m_attribute = attribute;
            m_member = member;
        }

        /// <summary>
        /// The switch attribute.
        /// </summary>
        public CommandLineSwitchAttribute Attribute
        {
            get { return m_attribute; }
        }

        /// <summary>
        /// Whether the switch was given on the command line.
        /// </summary>
        public bool Supplied
        {
            get { return m_supplied; }
            // Set by the caller. Notify does not read it.
            set { m_supplied = value; }
        }

        /// <summary>
        /// Adds a value given for the switch.
        /// </summary>
        public void AddValue(string value)
        {
            m_values.Add(value);
        }

        /// <summary>
        /// Puts what was given into the member of the target: a bool becomes true, or the
        /// given value; an array takes all the values; another type the value converted.
        /// </summary>
        /// <exception cref="CommandLineException">A needed value is missing, a value does
        /// not convert, or a single-valued switch got more than one.</exception>
        public void Notify(object target)
        {
            FieldInfo field = m_member as FieldInfo;
            // The member must be a field or a property. Any other MemberInfo fails on this cast.
            Type type = (field != null) ? field.FieldType : ((PropertyInfo)m_member).PropertyType;
            CommandLineParameterType parameterType = m_attribute.ParameterType;

            if (m_values.Count == 0)
            {
                // HasParameter without ParameterIsOptional means a value is required, so a bare
                // switch is rejected here.
                if ((parameterType & CommandLineParameterType.HasParameter) != 0 &&
                    (parameterType & CommandLineParameterType.ParameterIsOptional) == 0)
                    throw new CommandLineException("Command line switch /" + m_attribute.Key + " needs a value");
                // A bare switch sets a bool member to true. Members of other types keep whatever
                // value they already had.
                if (type == typeof(bool))
                    SetValue(target, field, true);
                return;
            }

            object value;
            // An array takes every value whether or not AllowMultiple is set: the values "1" and
            // "2" put into an int[] give {1, 2}.
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, m_values.Count);
                for (int i = 0; i < m_values.Count; i++)
                    array.SetValue(ConvertValue(m_values[i], elementType), i);
                value = array;
            }
            else
            {
                // With AllowMultiple the last value wins, so the values "3" then "5" set 5.
                if (m_values.Count > 1 && (parameterType & CommandLineParameterType.AllowMultiple) == 0)
                    throw new CommandLineException("Command line switch /" + m_attribute.Key + " takes one value only");
                value = ConvertValue(m_values[m_values.Count - 1], type);
            }
            SetValue(target, field, value);
        }

        private object ConvertValue(string text, Type type)
        {
            try
            {
                // Enum names match ignoring case. Other types convert with the invariant culture,
                // so "1.5" reads the same under any locale. Any failure becomes a
                // CommandLineException that holds the original as its inner exception.
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new CommandLineException("Invalid value '" + text + "' for command line switch /" + m_attribute.Key, ex);
            }
        }

        private void SetValue(object target, FieldInfo field, object value)
        {
            if (field != null)
                field.SetValue(target, value);
            else
                ((PropertyInfo)m_member).SetValue(target, value, null);
        }
    }
}
