using System;
using System.Windows;
using NationalInstruments.X3.LauncherCore;
using Stubs;

namespace NationalInstruments.X3.Launcher
{
    /// <summary>
    /// Starts the launcher: the main window, its menus handed to the hosted application, and the
    /// out-of-box page.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            MainWindow mainWindow = new MainWindow(new LauncherCrashManager());
            new HostedApplication(new MenuAdapter(mainWindow));
            mainWindow.SetSource();
            app.Run(mainWindow);
        }
    }
}
