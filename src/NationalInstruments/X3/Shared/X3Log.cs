using System;
using System.Diagnostics;

namespace NationalInstruments.X3.Shared
{
    /// <summary>
    /// Reports errors that are handled and passed over, so the work around them goes on.
    /// </summary>
    public class X3Log
    {
        public static readonly X3Log DebugLog = new X3Log();

        public void ReportError(Exception exception, String message)
        {
            Trace.TraceError(message + Environment.NewLine + exception);
        }
    }
}
