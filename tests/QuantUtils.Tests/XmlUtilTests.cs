/*
 * Exercises the XmlUtil helpers against one sample Compound element. They read child element text
 * and attributes, and parse typed values that fall back to a caller's default when the element is
 * missing or unparsable. Required lookups throw ApplicationException with a message naming the
 * element or attribute and the parent tag. ElementToColumn fills a DataRow according to each
 * column's type. The write helpers are checked to format numbers in the invariant culture whatever
 * the current culture is.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class XmlUtilTests
    {
        /// <summary>
        /// Each call parses a fresh document. Bad holds non-numeric text to force parse failures,
        /// and When uses year-month-day form for the DateTime column.
        /// </summary>
        private static XmlNode Compound()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Compound id=\"7\"><Name>Atrazine</Name><RT>4.25</RT><Count>12</Count>" +
                        "<Enabled>true</Enabled><Bad>x</Bad><When>2024-01-02</When></Compound>");
            return doc.DocumentElement;
        }

        [Fact]
        public void TextAndTypedValuesWithDefaults()
        {
            XmlNode node = Compound();
            Assert.Equal("Atrazine", XmlUtil.GetElementText(node, "Name"));
            // Passing false makes a missing element yield null instead of the exception tested
            // below.
            Assert.Null(XmlUtil.GetElementText(node, "Missing", false));
            Assert.Equal("7", XmlUtil.GetAttributeText(node, "id"));

            Assert.Equal(4.25, XmlUtil.GetElementValueAsDouble(node, "RT", 0));
            // The text "x" cannot be parsed as a number, so the supplied default of -1 comes back,
            // just as it does for an absent element.
            Assert.Equal(-1.0, XmlUtil.GetElementValueAsDouble(node, "Bad", -1));
            Assert.Equal(-1.0, XmlUtil.GetElementValueAsDouble(node, "Missing", -1));
            Assert.Equal(12, XmlUtil.GetElementValueAsInt32(node, "Count", 0));
            Assert.Equal(-1, XmlUtil.GetElementValueAsInt32(node, "Bad", -1));
            Assert.Equal(-1, XmlUtil.GetElementValueAsInt32(node, "Missing", -1));
            Assert.True(XmlUtil.GetElementValueAsBoolean(node, "Enabled", false));
            // A default of true is used here so the result cannot be confused with a parsed false.
            Assert.True(XmlUtil.GetElementValueAsBoolean(node, "Bad", true));
            Assert.True(XmlUtil.GetElementValueAsBoolean(node, "Missing", true));
        }

        [Fact]
        public void MissingRequiredElementOrAttributeThrowsWithTheResourceMessage()
        {
            ApplicationException ex = Assert.Throws<ApplicationException>(() => XmlUtil.GetElementText(Compound(), "Formula"));
            Assert.Equal("Element Formula of Compound tag not found in XML file.", ex.Message);

            ex = Assert.Throws<ApplicationException>(() => XmlUtil.GetAttributeText(Compound(), "cas"));
            Assert.Equal("Attribute cas of Compound tag not found in XML file.", ex.Message);
        }

        [Fact]
        public void ElementToColumnParsesByColumnType()
        {
            DataTable table = new DataTable();
            DataColumn name = table.Columns.Add("Name", typeof(string));
            DataColumn rt = table.Columns.Add("RT", typeof(double));
            DataColumn count = table.Columns.Add("Count", typeof(int));
            DataColumn enabled = table.Columns.Add("Enabled", typeof(bool));
            DataColumn when = table.Columns.Add("When", typeof(DateTime));
            // Bad is typed int so that "x" fails to parse, and Missing has no matching element at
            // all.
            DataColumn bad = table.Columns.Add("Bad", typeof(int));
            DataColumn missing = table.Columns.Add("Missing", typeof(double));
            DataRow row = table.NewRow();
            XmlNode node = Compound();

            // Each column's name is used as the element name to look up.
            foreach (DataColumn column in table.Columns)
                XmlUtil.ElementToColumn(row, column, node, column.ColumnName);

            Assert.Equal("Atrazine", row[name]);
            Assert.Equal(4.25, row[rt]);
            Assert.Equal(12, row[count]);
            Assert.Equal(true, row[enabled]);
            Assert.Equal(new DateTime(2024, 1, 2), row[when]);
            // Unlike the typed getters, ElementToColumn stores DBNull for both unparsable and
            // missing text.
            Assert.Equal(DBNull.Value, row[bad]);
            Assert.Equal(DBNull.Value, row[missing]);
        }

        [Fact]
        public void WriteElementAndCommentInTheInvariantCulture()
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-sensitive writer would
            // give "4,26". The finally block restores the culture so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                XmlUtil.WriteComment(writer, "  ", "peaks");
                // Format F2 rounds 4.256 to 4.26.
                XmlUtil.WriteElement(writer, "  ", "RT", 4.256, "F2");
                XmlUtil.WriteElement(writer, "  ", "Name", "Atrazine", null);
                XmlUtil.WriteElement(writer, "", "Count", 12);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            writer.Flush();

            // Splitting on NewLine with RemoveEmptyEntries drops the empty piece after the final
            // line break, which leaves one entry per write call.
            string[] lines = new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd().Split(
                new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new string[] { "  <!-- peaks -->", "  <RT>4.26</RT>", "  <Name>Atrazine</Name>", "<Count>12</Count>" }, lines);
        }
    }
}
