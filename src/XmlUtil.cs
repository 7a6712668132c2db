using System;
using System.Diagnostics;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Data;
using System.Security;
using Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative {
  /// <summary>
  /// Some Xml utilities
  /// </summary>
  public class XmlUtil {
    /// <summary>
    /// Get the text of the required element with the specified name; throws if it is missing.
    /// </summary>
    public static string GetElementText(XmlNode parentNode, string elementName) {
      // A missing element throws ApplicationException.
      return GetElementText(parentNode, elementName, true);
    }

    /// <summary>
    /// Get the text of the element with the specified name, 
    /// with a specified requirement (true if an exception should
    /// be thrown if the value is not found) that is missing,
    /// null otherwise.
    /// </summary>
    public static string GetElementText(XmlNode parentNode, string elementName, bool mustExist) {
      string elementValue = null;
      // elementName is an XPath expression relative to parentNode, and only the first match is
      // used.
      XmlNode elementNode = parentNode.SelectSingleNode(elementName);
      if (elementNode == null) {
        if (mustExist) {
          throw new System.ApplicationException(string.Format(
            CultureInfo.InvariantCulture, Resources.XMLElementNotFound, elementName,
            parentNode.Name));
        }
      }
      else {
        // InnerText joins all descendant text, so an empty element yields "" rather than null.
        elementValue = elementNode.InnerText;
      }
      return elementValue;
    }

    /// <summary>
    /// Obtain Element value as double, allow for failure by using a default value
    /// </summary>
    /// <returns>double value</returns>
    public static double GetElementValueAsDouble(XmlNode parentNode, string elementName, double defaultValue) {
      double result = defaultValue;

      XmlNode elementNode = parentNode.SelectSingleNode(elementName);
      if (elementNode != null) {
        try {
          // Invariant culture means "1.5" parses the same under any UI culture. A parse failure or
          // a missing element keeps defaultValue and writes an unconditional trace line.
          result = double.Parse(elementNode.InnerText, CultureInfo.InvariantCulture);
        }
        catch (Exception) {
          Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "Element {0} has value {1} cannot be parsed as double; using default {2}",
            elementName, elementNode.InnerText, defaultValue));
        }
      }
      else {
        Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
          "Element {0} not found in parent node {1}",
          elementName, parentNode.Name));
      }
      return result;
    }

    /// <summary>
    /// Obtain Element value as int, allow for failure by using a default value
    /// </summary>
    /// <returns>int value</returns>
    public static int GetElementValueAsInt32(XmlNode parentNode, string elementName, int defaultValue) {
      int result = defaultValue;

      XmlNode elementNode = parentNode.SelectSingleNode(elementName);
      if (elementNode != null) {
        try {
          // An out-of-range value such as "3000000000" throws OverflowException and falls back to
          // the default.
          result = int.Parse(elementNode.InnerText, CultureInfo.InvariantCulture);
        }
        catch (Exception) {
          Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "Element {0} has value {1} cannot be parsed as Int32; using default {2}",
            elementName, elementNode.InnerText, defaultValue));
        }
      }
      else {
        Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
          "Element {0} not found in parent node {1}",
          elementName, parentNode.Name));
      }
      return result;
    }

    /// <summary>
    /// Obtain Element value as bool, allow for failure by using a default value
    /// </summary>
    /// <returns>bool value</returns>
    public static bool GetElementValueAsBoolean(XmlNode parentNode, string elementName, bool defaultValue) {
      bool result = defaultValue;

      XmlNode elementNode = parentNode.SelectSingleNode(elementName);
      if (elementNode != null) {
        try {
          // bool.Parse accepts "True"/"false" in any case with surrounding whitespace, but not "1"
          // or "0".
          result = bool.Parse(elementNode.InnerText);
        }
        catch (Exception) {
          Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "Element {0} has value {1} cannot be parsed as Boolean; using default {2}",
            elementName, elementNode.InnerText, defaultValue));
        }
      }
      else {
        Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
          "Element {0} not found in parent node {1}",
          elementName, parentNode.Name));
      }
      return result;
    }

    /// <summary>
    /// Get the text of the specified attribute on the specified element node.
    /// </summary>
    public static string GetAttributeText(XmlNode elementNode, string attributeName) {
      XmlAttribute attribute = elementNode.Attributes[attributeName];
      if (attribute == null) {
        throw new System.ApplicationException(string.Format(
          CultureInfo.InvariantCulture, Resources.XMLAttributeNotFound, attributeName,
          elementNode.Name));
      }
      return attribute.InnerText;
    }

    /// <summary>
    /// Copy from xml element to System.Data.DataRow column, type by type, with simple parsing of Xml text
    /// </summary>
    /// <param name="dataRow">DataRow to be assigned value from method.  it is NOT added to its parent table, because the caller might still want to modify it.</param>
    /// <param name="column">column object referred to (to specify index and type)</param>
    /// <param name="parentNode">parent node in Xml from which to get element</param>
    /// <param name="elementName">element name</param>
    public static void ElementToColumn(DataRow dataRow, DataColumn column,
          XmlNode parentNode, String elementName) {
      // A missing element sets DBNull. An unparsable value, or a column type not listed below,
      // leaves the column unchanged and at most traces.
      string elementValue = GetElementText(parentNode, elementName, false);
      if (elementValue != null) {
        try {
          if (typeof(string) == column.DataType) {
            dataRow[column.ColumnName] = elementValue;
          }
          else if (typeof(double) == column.DataType) {
            dataRow[column.ColumnName] = double.Parse(elementValue, CultureInfo.InvariantCulture);
          }
          else if (typeof(int) == column.DataType) {
            dataRow[column.ColumnName] = int.Parse(elementValue);
          }
          else if (typeof(bool) == column.DataType) {
            dataRow[column.ColumnName] = bool.Parse(elementValue);
          }
          else if (typeof(DateTime) == column.DataType) {
            dataRow[column.ColumnName] = DateTime.Parse(elementValue, CultureInfo.InvariantCulture);
          }
        }
        catch (Exception) {
					Trace.WriteLineIf(TraceSwitches.TraceWarning, "Failed to parse element " + elementName + "='" + elementValue + "' in " + parentNode.BaseURI);
        }
      }
      else {
        dataRow[column.ColumnName] = DBNull.Value;
        Trace.WriteLineIf(TraceSwitches.TraceWarning, "Element " + elementName + " not found in " + parentNode.BaseURI);
      }
    }

    /// <summary>
    /// Write an Xml comment with indent, for the benefit of manual anaylsis
    /// </summary>
    public static void WriteComment(StreamWriter sw, string indent, string comment) {
      // The comment is written verbatim, so it must not contain "--" or the output is not
      // well-formed XML.
      sw.WriteLine("{0}<!-- {1} -->", indent, comment);
    }

    /// <summary>
    /// Write an Xml element
    /// </summary>
    public static void WriteElement(StreamWriter sw, string indent, string elementName, object value) {
      WriteElement(sw, indent, elementName, value, "G");
    }

    /// <summary>
    /// Write an Xml element
    /// </summary>
    public static void WriteElement(StreamWriter sw, string indent, string elementName, object value, string format) {
      if (value is string) {
        // Strings are entity-escaped. The format applies only to IFormattable values; a string
        // ignores it.
        value = SecurityElement.Escape((string)value);
      }
      if (format == null) {
        // With no format, the value's default invariant-culture text is written.
        sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}<{1}>{2}</{1}>", indent, elementName, value));
      }
      else {
        // Doubled braces survive this first Format, so "F2" yields "{0}<{1}>{2:F2}</{1}>".
        string fmt = string.Format("{{0}}<{{1}}>{{2:{0}}}</{{1}}>", format);
        sw.WriteLine(string.Format(CultureInfo.InvariantCulture, fmt, indent, elementName, value));
      }
    }
  }
}
