/*
 * Checks that XmlHashWriter writes a document that CheckHashCode accepts, and that the check fails
 * once the content is altered or when the named hash was never written. The same name, "hash", is
 * given to the writer's constructor and to CheckHashCode.
 */
using System.IO;
using System.Text;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class XmlHashWriterTests
    {
        private static byte[] SignedDocument()
        {
            MemoryStream stream = new MemoryStream();
            XmlHashWriter writer = new XmlHashWriter(stream, Encoding.UTF8, "hash");
            writer.WriteStartDocument();
            writer.WriteStartElement("Method");
            writer.WriteElementString("Name", "Atrazine");
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // The hash is computed after the document is ended and before Close, and the stream's
            // bytes are taken only after Close.
            writer.ComputeAndWriteHash();
            writer.Close();
            return stream.ToArray();
        }

        [Fact]
        public void WrittenDocumentChecksTrueAndChangedOneFalse()
        {
            byte[] signed = SignedDocument();
            Assert.True(XmlHashWriter.CheckHashCode(new MemoryStream(signed), "hash"));

            // Atrazine and Simazine have the same length, so only the content changes, and the
            // stored hash must then no longer match.
            string changed = Encoding.UTF8.GetString(signed).Replace("Atrazine", "Simazine");
            Assert.False(XmlHashWriter.CheckHashCode(new MemoryStream(Encoding.UTF8.GetBytes(changed)), "hash"));
        }

        [Fact]
        public void DocumentWithoutTheHashAttributeChecksFalse()
        {
            // Plain XML that was never written by XmlHashWriter carries no hash, so the check
            // returns false instead of throwing.
            Assert.False(XmlHashWriter.CheckHashCode(new MemoryStream(Encoding.UTF8.GetBytes("<Method><Name>x</Name></Method>")), "hash"));
        }
    }
}
