/*
 * Checks that ArcherUtil reads a sample folder's instrument type, instrument name, chromatography
 * type, operator name and time segments from XML files in its AcqData directory, and that PeakUtil
 * caches the segment starts. The constructor gives each test a fresh temporary ".d" folder with an
 * empty AcqData directory, and Dispose deletes it. Write places one XML file in AcqData before the
 * call under test. With no files, the readers are expected to fall back to the unknown tool type,
 * null, GC or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class ArcherUtilTests : IDisposable
    {
        private string m_sample;

        public ArcherUtilTests()
        {
            m_sample = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".d");
            Directory.CreateDirectory(Path.Combine(m_sample, "AcqData"));
        }

        public void Dispose()
        {
            // The delete is recursive because tests leave files in AcqData. It would fail on a
            // file still flagged immutable, which is why the read-only test clears its flag in a
            // finally block.
            Directory.Delete(m_sample, true);
        }

        private void Write(string name, string xml)
        {
            File.WriteAllText(Path.Combine(m_sample, "AcqData", name), xml);
        }

        /// <summary>
        /// Two adjacent segments in minutes, 0.5 to 5 and 5 to 12.25, so the starts are 0.5 and 5
        /// and the full range is 0.5 to 12.25.
        /// </summary>
        private const string Segments =
            "<TimeSegments><TimeSegment><StartTime>0.5</StartTime><EndTime>5</EndTime></TimeSegment>" +
            "<TimeSegment><StartTime>5</StartTime><EndTime>12.25</EndTime></TimeSegment></TimeSegments>";

        [Fact]
        public void MetadataIsReadFromTheAcqDataFiles()
        {
            Write("Devices.xml", "<Devices><Device><Name>TandemQuadrupole</Name><ModelNumber>G6460A</ModelNumber></Device>" +
                                 "<Device><Name>BinPump</Name></Device></Devices>");
            Write("Contents.xml", "<Contents><InstrumentName>QQQ-7</InstrumentName></Contents>");
            Write("sample_info.xml", "<SampleInfo><Field><Name>SampleName</Name><Value>S1</Value></Field>" +
                                     "<Field><Name>OperatorName</Name><Value>Ann</Value></Field></SampleInfo>");

            // The TandemQuadrupole device is expected to give the QQQ type and LC chromatography.
            // The operator comes from the field named OperatorName, not from the first field.
            Assert.Equal(ArcherUtil.QQQ_TOOL_TYPE, ArcherUtil.ReadInstrumentType(m_sample));
            Assert.Equal("QQQ-7", ArcherUtil.ReadInstrumentName(m_sample));
            Assert.Equal(ChromatographyType.LC, ArcherUtil.GetChromatographyType(m_sample));
            Assert.Equal("Ann", ArcherUtil.ReadOperatorName(m_sample));
        }

        [Fact]
        public void MissingFilesGiveUnknownNullOrGC()
        {
            Assert.Equal(ArcherUtil.UNKNOWN_TOOL_TYPE, ArcherUtil.ReadInstrumentType(m_sample));
            Assert.Null(ArcherUtil.ReadInstrumentName(m_sample));
            Assert.Equal(ChromatographyType.GC, ArcherUtil.GetChromatographyType(m_sample));
            Assert.Null(ArcherUtil.ReadOperatorName(m_sample));
            Assert.Empty(ArcherUtil.ReadTimeSegments(m_sample));
            Assert.Empty(ArcherUtil.ReadTimeSegmentsFast(m_sample));

            Write("Contents.xml", "<Contents><InstrumentName></InstrumentName></Contents>");
            Assert.Null(ArcherUtil.ReadInstrumentName(m_sample));
        }

        [Fact]
        public void InstrumentTypeIsReadFromAReadOnlyDevicesFile()
        {
            Write("Devices.xml", "<Devices><Device><Name>QTOF</Name></Device></Devices>");
            string path = Path.Combine(m_sample, "AcqData", "Devices.xml");
            // The read-only attribute plus the immutable flag check that the type is read without
            // opening the file for writing. WaitForExit lets the flag take effect before the read.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            // root writes a read-only file all the same; the immutable flag stops it too
            Process.Start("chattr", new string[] { "+i", path }).WaitForExit();
            try
            {
                Assert.Equal(ArcherUtil.QTOF_TOOL_TYPE, ArcherUtil.ReadInstrumentType(m_sample));
            }
            finally
            {
                Process.Start("chattr", new string[] { "-i", path }).WaitForExit();
            }
        }

        /// <summary>
        /// Each row writes a single device. Only the row with a GC device expects GC; the others,
        /// including the Mass Spec device with a model number, expect LC.
        /// </summary>
        [Theory]
        [InlineData("<Device><Name>TCC</Name></Device>", ChromatographyType.LC)]
        [InlineData("<Device><Name>QTOF</Name></Device>", ChromatographyType.LC)]
        [InlineData("<Device><Name>Mass Spec</Name><ModelNumber>G6530A</ModelNumber></Device>", ChromatographyType.LC)]
        [InlineData("<Device><Name>GC</Name><ModelNumber>G7890A</ModelNumber></Device>", ChromatographyType.GC)]
        public void ChromatographyTypeFollowsDeviceNamesAndModels(string device, ChromatographyType expected)
        {
            Write("Devices.xml", "<Devices>" + device + "</Devices>");
            Assert.Equal(expected, ArcherUtil.GetChromatographyType(m_sample));
        }

        [Fact]
        public void TimeSegmentsTheirStartsAndFullRange()
        {
            Write("MSTS.xml", Segments);

            RangeCollection segments = ArcherUtil.ReadTimeSegments(m_sample);
            Assert.Equal(2, segments.Count);
            Assert.Equal(DataUnit.Minute, segments.DataUnit);
            Assert.Equal(5.0, segments[1].Start);
            Assert.Equal(12.25, segments[1].End);
            Assert.Equal(new List<double> { 0.5, 5.0 }, ArcherUtil.ReadTimeSegmentsFast(m_sample));

            // The full range runs from the first segment's start to the last segment's end. An
            // empty collection yields null, not an empty range.
            IRange full = ArcherUtil.GetFullChromatographicRange(segments);
            Assert.Equal(0.5, full.Start);
            Assert.Equal(12.25, full.End);
            Assert.Null(ArcherUtil.GetFullChromatographicRange(new RangeCollection()));

            // TimeSegments is static, so each CacheTimeSegments call replaces what the previous
            // call stored: both starts from the folder, then only 5.0 after the first segment is
            // removed from the collection.
            PeakUtil.CacheTimeSegments(m_sample);
            Assert.Equal(new double[] { 0.5, 5.0 }, PeakUtil.TimeSegments);
            segments.RemoveAt(0);
            PeakUtil.CacheTimeSegments(segments);
            Assert.Equal(new double[] { 5.0 }, PeakUtil.TimeSegments);
        }
    }
}
