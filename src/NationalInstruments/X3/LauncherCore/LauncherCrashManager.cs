using System;
using System.IO;
using NationalInstruments.X3.Shared;

namespace NationalInstruments.X3.LauncherCore
{
    /// <summary>
    /// Appends each crash report, with its time, to a crash report file in the per-user folder.
    /// </summary>
    public class LauncherCrashManager
    {
        internal static readonly String CrashReportFile = Path.Combine(X3PreferencesHelper.UserFolder, "CrashReports.txt");

        public void ReportCrash(String report)
        {
            Directory.CreateDirectory(X3PreferencesHelper.UserFolder);
            File.AppendAllText(CrashReportFile, DateTime.Now.ToString("o") + " " + report + Environment.NewLine);
        }
    }
}
