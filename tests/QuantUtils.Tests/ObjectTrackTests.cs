/*
 * Checks that ObjectTrack.Dump writes, through System.Diagnostics.Trace, one line for each type
 * that has objects still alive. The test captures that output with a temporary listener.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class ObjectTrackTests
    {
        private class Leaky
        {
        }

        private class Released
        {
        }

        [Fact]
        public void DumpReportsTypesWhoseObjectsWereNotAllReleased()
        {
            // Two Leaky objects are created and only one is released, so Dump should show created
            // 2, extant 1.
            Leaky first = new Leaky(), second = new Leaky();
            Released released = new Released();
            ObjectTrack.Created(first);
            ObjectTrack.Created(second);
            ObjectTrack.Disposed(first);
            ObjectTrack.Created(released);
            // Released balances its create and dispose, so it must not be reported.
            ObjectTrack.Disposed(released);

            StringWriter output = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            try
            {
                ObjectTrack.Dump();
                // The listener is flushed so that all of the output reaches the StringWriter
                // before it is read.
                listener.Flush();
            }
            finally
            {
                // Removing the listener from the global Trace list stops it capturing trace output
                // from other tests.
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains(typeof(Leaky).FullName + ": created 2, extant 1", output.ToString());
            Assert.DoesNotContain(typeof(Released).FullName, output.ToString());
        }
    }
}
