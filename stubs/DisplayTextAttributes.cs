// Stand-in for the vendor's core-definitions display-text attributes
// (DisplayTextResourceAttribute, DisplayTextResourceAssemblyAttribute).
using System;

namespace Agilent.MassSpectrometry.CoreDefinitions
{
    /// <summary>
    /// Names the resource key of the display text of an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayTextResourceAttribute : Attribute
    {
        private string m_key;

        /// <summary>
        /// Creates the attribute for the given resource key.
        /// </summary>
        public DisplayTextResourceAttribute(string key)
        {
            m_key = key;
        }

        /// <summary>The resource key.</summary>
        public string Key
        {
            get { return m_key; }
        }
    }

    /// <summary>
    /// Names the resource base name, in the enum's own assembly, of an enum's display texts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class DisplayTextResourceAssemblyAttribute : Attribute
    {
        private string m_resourceBaseName;

        /// <summary>
        /// Creates the attribute for the given resource base name.
        /// </summary>
        public DisplayTextResourceAssemblyAttribute(string resourceBaseName)
        {
            m_resourceBaseName = resourceBaseName;
        }

        /// <summary>The resource base name.</summary>
        public string ResourceBaseName
        {
            get { return m_resourceBaseName; }
        }
    }
}
