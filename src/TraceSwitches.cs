/*
 * Reads the "QuantUtils" TraceSwitch once, at type initialization, and exposes its four level
 * tests as cached static booleans. Level changes made after first use are not seen.
 */
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative {
  /// <summary>
  /// Collection of trace switch statics.
  /// </summary>
  internal class TraceSwitches {
		private TraceSwitches() { }

		private const string TraceSwitchName = "QuantUtils";
    /// <summary>
    /// Static initializers run in textual order, so this switch must stay declared above the four
    /// flags that read it.
    /// </summary>
    private static TraceSwitch traceSwitch = new TraceSwitch(TraceSwitchName, "QuantUtils trace switch");
    private static bool traceError = traceSwitch.TraceError;
    private static bool traceWarning = traceSwitch.TraceWarning;
    private static bool traceInfo = traceSwitch.TraceInfo;
    private static bool traceVerbose = traceSwitch.TraceVerbose;

		internal static bool TraceError {
      get {
        return traceError;
      }
    }

    internal static bool TraceWarning {
      get {
        return traceWarning;
      }
    }

    internal static bool TraceInfo {
      get {
        return traceInfo;
      }
    }

    internal static bool TraceVerbose {
      get {
        return traceVerbose;
      }
    }
	}
}
