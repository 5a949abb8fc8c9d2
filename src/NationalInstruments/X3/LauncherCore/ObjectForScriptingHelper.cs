using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.X3.LauncherCore
{
    /// <summary>
    /// The page's window.external; WebBrowser.ObjectForScripting takes only a public, ComVisible
    /// class.
    /// </summary>
    [ComVisible(true)]
    public class ObjectForScriptingHelper
    {
        private LauncherCrashManager _launcherCrashManager;

        public ObjectForScriptingHelper(LauncherCrashManager launcherCrashManager)
        {
            _launcherCrashManager = launcherCrashManager;
        }

        /// <summary>
        /// Called by the page's script, which hands it its own script errors.
        /// </summary>
        public void ReportCrash(String report)
        {
            _launcherCrashManager.ReportCrash(report);
        }
    }
}
