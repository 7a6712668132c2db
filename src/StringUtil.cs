using System;
using System.Globalization;
using System.Text;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative {
  /// <summary>
  /// String utility class with some things that should already exist in .NET
  /// </summary>
  public class StringUtil {
    /// <summary>
    /// Concat an arbitrary number of strings (like String.Format() but surprisingly more convenient)
    /// </summary>
    /// <param name="items">Array of values to be formatted into string.</param>
    /// <param name="separator">Separator between items.  Inspired by the way JavaScript works.</param>
    public static string Concat(string[] items, string separator) {
      // Null items give null and an empty array gives String.Empty.
      string result = null;
      if (items != null) {
        if (items.Length == 0) {
          result = String.Empty;
        } else {
          // Do this by hand: make a StringBuilder with a capacity, then concat.
          int capacity = 0;
          // This counts one separator per item, one more than is written. A null separator throws
          // here once items is non-empty.
          foreach (string item in items) {
            if (item != null) {
              capacity += item.Length;
            }
            capacity += separator.Length;
          }
          StringBuilder builder = new StringBuilder(capacity);

          bool first = true;
          foreach (string item in items) {
            if (first) {
              first = false;
            } else {
              builder.Append(separator);
            }
            // A null item adds nothing but is still separated: {"a", null, "b"} with "," gives
            // "a,,b".
            builder.Append(item == null ? String.Empty : item);
          }
          result = builder.ToString();
        }
      }
      return result;
    }

    /// <summary>
    /// Convert base64 string to a float array.
    /// </summary>
    public static float[] Base64ToFloatArray(string str) {
      byte[] bytes = Convert.FromBase64String(str);
      // BlockCopy copies raw bytes in machine byte order. A trailing remainder is dropped: 10
      // bytes give 2 floats.
      float[] fValues = new float[bytes.Length / 4];
      int length = fValues.Length * 4;
      Buffer.BlockCopy(bytes, 0, fValues, 0, length);
      return fValues;
    }

    /// <summary>
    /// Convert base64 string to a double array.
    /// </summary>
    public static double[] Base64ToDoubleArray(string str) {
      byte[] bytes = Convert.FromBase64String(str);
      // 20 bytes give 2 doubles and the last 4 bytes are ignored.
      double[] dValues = new double[bytes.Length / 8];
      int length = dValues.Length * 8;
      Buffer.BlockCopy(bytes, 0, dValues, 0, length);
      return dValues;
    }

    /// <summary>
    /// Convert float array to base64 string.
    /// </summary>
    public static string FloatArrayToBase64(float[] fValues) {
      // Output is the raw in-memory layout, so it is the inverse of Base64ToFloatArray on the same
      // byte order.
      byte[] byteArray = new byte[fValues.Length * 4];
      Buffer.BlockCopy(fValues, 0, byteArray, 0, byteArray.Length);
      return Convert.ToBase64String(byteArray);
    }

    /// <summary>
    /// Convert double array to base64 string.
    /// </summary>
    public static string DoubleArrayToBase64(double[] dValues) {
      byte[] byteArray = new byte[dValues.Length * 8];
      Buffer.BlockCopy(dValues, 0, byteArray, 0, byteArray.Length);
      return Convert.ToBase64String(byteArray);
    }

    /// <summary>
    /// This is our choice for formatting the numbers we store as text...
    /// Format the value and return the result.
    /// </summary>
    public static String FormatValue(double x, string format) {
      string result = null;
      try {
        // An invalid format string throws FormatException, which falls back to the culture's
        // default format.
        result = x.ToString(format, CultureInfo.CurrentUICulture);
      }
      catch (Exception) {
        result = x.ToString(CultureInfo.CurrentUICulture);
      }
      return result;
    }

    /// <summary>
    /// Our choice for formatting numbers that we don't want to have localized...  
    /// Note that this is not the same as the "EN" culture.
    /// Format the value and return the result.
    /// </summary>
    public static string FormatValueInvariant(double x, string format) {
      string result = null;
      try {
        result = x.ToString(format, CultureInfo.InvariantCulture);
      }
      catch (Exception) {
        result = x.ToString(CultureInfo.InvariantCulture);
      }
      return result;
    }

    /// <summary>
    /// Transform the path name by inserting a timestamp just before the end of the filename part of the path.
    /// </summary>
    public static string MakeTimestampedFileName(string filePath) {
      if (filePath == null) {
        return null;
      }
      // The timestamp goes in front of the file name: dir/data.xml becomes
      // dir/yyyy-MM-dd.HH.mm.ss.data.xml in local time.
      string timestampFormat = "yyyy-MM-dd.HH.mm.ss.";
      StringBuilder builder = new StringBuilder(filePath.Length + timestampFormat.Length + 4);
      builder.Append(DateTime.Now.ToString(timestampFormat));
      builder.Append(Path.GetFileNameWithoutExtension(filePath));
      builder.Append(Path.GetExtension(filePath));
      return Path.Combine(Path.GetDirectoryName(filePath), builder.ToString());
    }

    /// <summary>
    /// Escape closing square brackets and single quotes for use in SQL text.
    /// </summary>
    public static string AddSQLStringEscapes(string str) {
      // str must not be null. ']' becomes "\]" and each quote is doubled, so it's becomes it''s.
      if (str.Contains("]")) {
        str = str.Replace("]", @"\]");
      }
      if (str.Contains("'")) {
        str = str.Replace(@"'", @"''");
      }
      return str;
    }
  }
}
