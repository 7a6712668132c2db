/*
 * Tests StringUtil: joining strings, base64 round trips of float and double arrays, invariant and
 * current-culture number formatting, escaping of ] and ' characters, and building time-stamped
 * file names.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class StringUtilTests
    {
        [Fact]
        public void ConcatJoinsWithSeparator()
        {
            // A null element is joined as an empty string.
            Assert.Equal("a, , c", StringUtil.Concat(new string[] { "a", null, "c" }, ", "));
            Assert.Equal("", StringUtil.Concat(new string[0], ", "));
            Assert.Null(StringUtil.Concat(null, ", "));
        }

        [Fact]
        public void Base64RoundTrips()
        {
            float[] floats = { 1.5f, -2.25f, 3e10f };
            double[] doubles = { 1.5, -2.25, 3e100 };
            // The decode reproduces every value exactly, including 3e10 and 3e100.
            Assert.Equal(floats, StringUtil.Base64ToFloatArray(StringUtil.FloatArrayToBase64(floats)));
            Assert.Equal(doubles, StringUtil.Base64ToDoubleArray(StringUtil.DoubleArrayToBase64(doubles)));
        }

        [Fact]
        public void FormattingEscapesAndTimestampedName()
        {
            Assert.Equal("3.142", StringUtil.FormatValueInvariant(3.14159, "F3"));
            // The unrecognised format Q9 falls back to the plain rendering of the value.
            Assert.Equal("3.14159", StringUtil.FormatValueInvariant(3.14159, "Q9"));
            // FormatValue follows the current culture, so it is compared with ToString rather than
            // a literal.
            Assert.Equal(2.5.ToString("F1"), StringUtil.FormatValue(2.5, "F1"));

            // ] is escaped with a backslash and ' is doubled.
            Assert.Equal(@"a\]b''c", StringUtil.AddSQLStringEscapes("a]b'c"));
            Assert.Equal("plain", StringUtil.AddSQLStringEscapes("plain"));

            Assert.Null(StringUtil.MakeTimestampedFileName(null));
            // The stamp is a date followed by three dot-separated two-digit fields, placed before
            // the file name in the same directory.
            Assert.Matches(new Regex(@"^/data/\d{4}-\d\d-\d\d\.\d\d\.\d\d\.\d\d\.run\.xml$"),
                StringUtil.MakeTimestampedFileName("/data/run.xml"));
        }
    }
}
