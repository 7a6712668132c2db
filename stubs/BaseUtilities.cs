// Stand-in for the vendor's data-access BaseUtilities; only GetEnumString, which QuantUtils calls.
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Agilent.MassSpectrometry.CoreDefinitions;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Helpers shared by the data-analysis layers.
    /// </summary>
    public class BaseUtilities
    {
        /// <summary>
        /// Gets the display text of an enum value: the resource that the value's
        /// DisplayTextResourceAttribute names, from the resources that the enum's
        /// DisplayTextResourceAssemblyAttribute names in the enum's own assembly;
        /// the value's name for an enum or value without them.
        /// </summary>
        /// <param name="value">The enum value.</param>
        /// <param name="localized">True for the current UI culture, false for the invariant one.</param>
        public static string GetEnumString(Enum value, bool localized)
        {
            Type type = value.GetType();
            string name = value.ToString();
            FieldInfo field = type.GetField(name);
            DisplayTextResourceAssemblyAttribute assemblyAttr = (DisplayTextResourceAssemblyAttribute)
                Attribute.GetCustomAttribute(type, typeof(DisplayTextResourceAssemblyAttribute));
            if (field == null || assemblyAttr == null)
                return name;

            DisplayTextResourceAttribute textAttr = (DisplayTextResourceAttribute)
                Attribute.GetCustomAttribute(field, typeof(DisplayTextResourceAttribute));
            if (textAttr == null)
                return name;

            ResourceManager rm = new ResourceManager(assemblyAttr.ResourceBaseName, type.Assembly);
            CultureInfo culture = localized ? CultureInfo.CurrentUICulture : CultureInfo.InvariantCulture;
            return rm.GetString(textAttr.Key, culture);
        }
    }
}
