using System;
using System.IO;

namespace NationalInstruments.X3.LauncherCore
{
    public static class LauncherStarter
    {
        /// <summary>
        /// The out-of-box index page, which the build copies beside the executable.
        /// </summary>
        public static readonly String OOBIndex =
            new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OOB", "index.html")).AbsoluteUri;
    }
}
