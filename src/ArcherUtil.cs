/*
 * Reads acquisition metadata from the AcqData folder of a sample data directory: instrument type
 * and name, chromatography type, time segments and operator name. Every reader catches its own
 * exceptions, traces them and returns a fallback (Unknown, null, GC, or an empty or partial list),
 * so file and parse errors do not reach callers. ReadTimeSegmentsFast scans the segment file as
 * plain text and falls back to the XML-based ReadTimeSegments if that scan throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
  public class ArcherUtil
  {
    #region Constants

    public const string QQQ_TOOL_TYPE = "QQQ";
    public const string QTOF_TOOL_TYPE = "QTOF";
    public const string TOF_TOOL_TYPE = "TimeOfFlight";
    public const string UNKNOWN_TOOL_TYPE = "Unknown";
    public const string MSTS_FILE = "AcqData/MSTS.xml";

    #endregion

    #region Read info about Instrument

    /// <summary>
    /// Takes the text of the first &lt;Name&gt; element in Devices.xml by string search rather than
    /// XML parsing, then maps TandemQuadrupole to QQQ_TOOL_TYPE; any other name is returned
    /// unchanged. FileShare.ReadWrite lets the file be read while another process has it open for
    /// writing.
    /// </summary>
    public static string ReadInstrumentType( string sampleDataPath )
    {
      string toolType = ArcherUtil.UNKNOWN_TOOL_TYPE;
      try
      {
        string deviceFilePath = Path.Combine( sampleDataPath, "AcqData/Devices.xml" );
        StreamReader reader = new StreamReader( new FileStream( deviceFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) );
        string completeString = reader.ReadToEnd();
        reader.Close();
        string temp = completeString.Substring( completeString.IndexOf( "<Name>" ) + "<Name>".Length );
        toolType = temp.Substring( 0, temp.IndexOf( "</Name>" ) );
        if ("TandemQuadrupole" == toolType)
          toolType = ArcherUtil.QQQ_TOOL_TYPE;
      }
      catch ( Exception ex )
      {
        Trace.WriteLineIf( TraceSwitches.TraceWarning, "Failed to read instrument type from sample data: " + ex.Message );
      }

      return toolType;
    }

    public static string ReadInstrumentName( string sampleDataPath )
    {
      string instName = null;
      try
      {
        string contentsFilePath = Path.Combine( sampleDataPath, "AcqData/Contents.xml" );
        XmlDocument doc = new XmlDocument();
        doc.Load( contentsFilePath );
        XmlNode elmRoot = doc.DocumentElement;

        // An empty element is turned into null, so callers have a single value to test for
        // absence.
        instName = XmlUtil.GetElementText( elmRoot, "InstrumentName", false );
        if ( String.Empty == instName )
          instName = null;
      }
      catch ( Exception ex )
      {
        Trace.WriteLineIf( TraceSwitches.TraceWarning, "Failed to read instrument name from sample data: " + ex.Message );
      }

      return instName;
    }

    /// <summary>
    /// Starts from GC and switches to LC at the first device named TCC or whose name contains TOF;
    /// any error also gives GC.
    /// </summary>
    public static ChromatographyType GetChromatographyType( string sampleDataPath )
    {
      ChromatographyType chromatographyType = ChromatographyType.GC;
      try
      {
        // Checks the Device type to see if the inlet is a TCC.
        string deviceFilePath = Path.Combine( sampleDataPath, "AcqData/Devices.xml" );

        XmlDocument doc = new XmlDocument();
        doc.Load( deviceFilePath );

        XmlNode elmRoot = doc.DocumentElement;
        XmlNodeList deviceNodeList = elmRoot.SelectNodes( "Device/Name" );
        foreach ( XmlNode node in deviceNodeList )
        {
          string namevalue = node.InnerText;
          if ( namevalue == "TCC" || namevalue.Contains( "TOF" ) )
          {
            chromatographyType = ChromatographyType.LC;
            break;
          }
        }

        // There's a preliminary release of GC TOF data that didn't contain a TOF device name. Checks
        // for the correct model number
        if ( ChromatographyType.GC == chromatographyType )
        {
          // Model numbers are checked only when no device name matched; a match on either prefix
          // also gives LC.
          XmlNodeList modelNodeList = elmRoot.SelectNodes( "Device/ModelNumber" );
          foreach ( XmlNode node in modelNodeList )
          {
            string modelnumber = node.InnerText;
            if ( modelnumber.StartsWith( "G64" ) || modelnumber.StartsWith( "G65" ) )
            {
              chromatographyType = ChromatographyType.LC;
              break;
            }
          }
        }
      }
      catch ( Exception ex )
      {
        Trace.WriteLineIf( TraceSwitches.TraceError, "Failed to get chromatography type: " + ex.Message );
        chromatographyType = ChromatographyType.GC;
      }

      return chromatographyType;
    }
    #endregion

    /// <summary>
    /// Returns null for an empty collection; otherwise it returns the smallest start and the
    /// largest end, ignoring gaps. Example: segments 0-2 and 10-12 give 0-12. The segments do not
    /// need to be sorted.
    /// </summary>
    public static IRange GetFullChromatographicRange( RangeCollection timeSegments )
    {
      IRange fullRange = null;
      if ( timeSegments.Count > 0 )
      {
        double min = double.MaxValue;
        double max = double.MinValue;
        foreach ( IRange range in timeSegments )
        {
          min = Math.Min( min, range.Start );
          max = Math.Max( max, range.End );
        }
        fullRange = new MinMaxRange( min, max );
      }
      return fullRange;
    }

    /// <summary>
    /// Each TimeSegment needs StartTime and EndTime children, parsed as invariant-culture minutes.
    /// A missing child or a bad number throws, the error is traced, and any segments read before
    /// the failure are still returned.
    /// </summary>
    public static RangeCollection ReadTimeSegments( string sampleDataPath )
    {
      RangeCollection timeSegments = new RangeCollection();
      timeSegments.DataUnit = DataUnit.Minute;
      timeSegments.DataValueType = DataValueType.Double;
      try
      {
        string mstsFilePath = Path.Combine( sampleDataPath, ArcherUtil.MSTS_FILE );

        XmlDocument doc = new XmlDocument();
        doc.Load( mstsFilePath );

        XmlNodeList nodeList = doc.DocumentElement.SelectNodes( "TimeSegment" );
        foreach ( XmlNode node in nodeList )
        {
          XmlNode  nodeStart = node.SelectSingleNode( "StartTime" );
          XmlNode  nodeEnd = node.SelectSingleNode( "EndTime" );
          IRange  timeRange = new MinMaxRange( double.Parse( nodeStart.InnerText, CultureInfo.InvariantCulture ),
                                               double.Parse( nodeEnd.InnerText, CultureInfo.InvariantCulture ) );
          timeRange.DataUnit = DataUnit.Minute;
          timeRange.DataValueType = DataValueType.Double;
          timeSegments.Add ( timeRange );
        }

      }
      catch ( Exception ex )
      {
        Trace.WriteLineIf( TraceSwitches.TraceError, "Failed to read time segments: " + ex.Message );
      }

      return timeSegments;
    }

    /// <summary>
    /// Returns only segment start times. Example: for
    /// &lt;StartTime&gt;0.5&lt;/StartTime&gt;&lt;EndTime&gt;3&lt;/EndTime&gt;, '&lt;Start' is found
    /// at 0, adding the 11-character length of &lt;StartTime&gt; lands on 0.5, and the next '&lt;'
    /// ends the number. The end value is found the same way using the 9-character &lt;EndTime&gt;.
    /// A start is added only when its end also parses.
    /// </summary>
    public static List<double> ReadTimeSegmentsFast( string sampleDataPath )
    {
      List<double> startTimes = new List<double>();
      try
      {
        const string startStartPattern = @"<" + "StartTime>";
        const string startEndPattern = @"<" + "EndTime>";

        string mstsFilePath = Path.Combine( sampleDataPath, ArcherUtil.MSTS_FILE );
        StreamReader reader = new StreamReader( mstsFilePath );
        string completeString = reader.ReadToEnd();
        reader.Close();

        int nextStart = 0, start = 0;
        while ( true )
        {
          nextStart = completeString.IndexOf( "<Start", start );
          if ( nextStart < 0 )
            break;
          nextStart += startStartPattern.Length;
          start = completeString.IndexOf( '<', nextStart );
          // When no '<' follows, start becomes -1 and the next IndexOf throws, which sends control
          // to the fallback.
          if ( nextStart < start )
          {
            double runStart = double.Parse( completeString.Substring( nextStart, start - nextStart ), CultureInfo.InvariantCulture );
            nextStart = completeString.IndexOf( "<End", start );
            if ( nextStart >= 0 )
            {
              nextStart += startEndPattern.Length;
              start = completeString.IndexOf( '<', nextStart );
              if ( nextStart < start )
              {
                double runEnd = double.Parse( completeString.Substring( nextStart, start - nextStart ), CultureInfo.InvariantCulture );
                startTimes.Add( runStart );
              }
            }
          }
        }
      }
      catch ( Exception )
      {
        // Any exception discards the partial list and rebuilds it from the start times returned by
        // the XML reader.
        RangeCollection fullTimeSegments = ReadTimeSegments( sampleDataPath );
        if ( fullTimeSegments != null )
        {
          startTimes = new List<double>( fullTimeSegments.Count );
          foreach ( IRange tsrange in fullTimeSegments )
            startTimes.Add( tsrange.Start );
        }
      }

      return startTimes;
    }

    public static string ReadOperatorName( string sampleDataPath )
    {
      string name = null;
      try
      {
        string sampleInfoPath = Path.Combine( sampleDataPath, "AcqData/sample_info.xml" );

        XmlDocument doc = new XmlDocument();
        doc.Load( sampleInfoPath );
        XmlNode elmRoot = doc.DocumentElement;
        // Matches Field elements anywhere in the document whose Name child is OperatorName; zero
        // matches or several matches leave the name null.
        XmlNodeList fields = elmRoot.SelectNodes( "//Field[Name=\"OperatorName\"]" );
        if ( fields.Count == 1 )
          name = XmlUtil.GetElementText( fields[ 0 ], "Value", true );
      }
      catch ( Exception ex )
      {
        Trace.WriteLineIf( TraceSwitches.TraceWarning, "Failed to read operator name from sample data: " + ex.Message );
      }
      return name;
    }
  }
}
