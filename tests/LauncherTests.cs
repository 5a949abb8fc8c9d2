/*
 * Checks that preferences survive a round trip through the file and that crash reports reach the
 * crash report file.
 */
using System;
using System.IO;
using NationalInstruments.X3.LauncherCore;
using NationalInstruments.X3.Shared;
using Xunit;

namespace NationalInstruments.X3.Launcher.Tests
{
    public class X3PreferencesHelperTests
    {
        public struct Corner
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Mirrors the first fields of WINDOWPLACEMENT, checking that a nested struct round-trips
        /// through XmlSerializer.
        /// </summary>
        public struct Placement
        {
            public int length;
            public Corner ptMinPosition;
        }

        [Fact]
        public void StoredPreferencesComeBackAndMissingOnesGiveTheDefault()
        {
            String name = Guid.NewGuid().ToString();
            Placement placement = new Placement { length = 44, ptMinPosition = new Corner { X = -3, Y = 7 } };

            // A fresh GUID name is not stored yet, so the default with length 0 comes back.
            Assert.Equal(0, X3PreferencesHelper.GetPreference(typeof(ObjectForScriptingHelperTests), name, new Placement()).length);

            X3PreferencesHelper.SetPreference(typeof(ObjectForScriptingHelperTests), name, placement);
            X3PreferencesHelper.SetPreference(typeof(X3PreferencesHelperTests), name, 5);
            // The second write to the same owner and name replaces 5, so 6 is read back.
            X3PreferencesHelper.SetPreference(typeof(X3PreferencesHelperTests), name, 6);

            Assert.Equal(placement, X3PreferencesHelper.GetPreference(typeof(ObjectForScriptingHelperTests), name, new Placement()));
            Assert.Equal(6, X3PreferencesHelper.GetPreference(typeof(X3PreferencesHelperTests), name, 0));
        }
    }

    public class ObjectForScriptingHelperTests
    {
        [Fact]
        public void ReportedCrashLandsInTheCrashReportFile()
        {
            String report = "TypeError " + Guid.NewGuid();

            new ObjectForScriptingHelper(new LauncherCrashManager()).ReportCrash(report);

            // Contains is used because the file keeps appending across runs; the GUID keeps this
            // report distinct from earlier ones.
            Assert.Contains(report, File.ReadAllText(LauncherCrashManager.CrashReportFile));
        }
    }
}
