using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.X3.LauncherCore;
using NationalInstruments.X3.Shared;


namespace NationalInstruments.X3.Launcher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The crash manager is handed to the page through ObjectForScripting, so the page's script
        /// can call into it via window.external.
        /// </summary>
        public MainWindow(LauncherCrashManager launcherCrashManager)
        {
            InitializeComponent();

            Activated += MainWindow_Activated;
            Closing += MainWindow_Closing;

            // Set before SetSource assigns a Source, so the scripting object is in place before
            // the page loads.
            _browser.ObjectForScripting = new ObjectForScriptingHelper(launcherCrashManager);
        }

        public void SetSource()
        {
            _browser.Source = new Uri(LauncherStarter.OOBIndex, UriKind.Absolute);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // restore the window position if the preference value has a length,
            // otherwise let the window be maximized
            WindowPlacementHelpers.NativeMethods.WINDOWPLACEMENT placement =
                X3PreferencesHelper.GetPreference(
                    typeof(MainWindow),
                    "WindowPlacement",
                    new WindowPlacementHelpers.NativeMethods.WINDOWPLACEMENT());

            // A default WINDOWPLACEMENT has length 0, so zero means no placement was ever saved; a
            // saved one carries its struct size.
            if (placement.length != 0)
            {
                WindowPlacementHelpers.SetPlacement(this, placement);
            }
            else
            {
                WindowState = WindowState.Maximized;
            }

            // Both calls are needed: Focus sets logical focus, Keyboard.Focus moves keyboard focus
            // to the hosted control.
            _browser.Focus();
            Keyboard.Focus(_browser);
        }

        private void MainWindow_Activated(object sender, EventArgs e)
        {
            // The web browser control doesn't automatically give focus to the
            // document when the form is activated, so set it to focus on the document 
            // when the documen has focus.

            // If trying to focus the browser while the window is in the process of 
            // activating does not work, so instead, post the action to the UI message 
            // queue to be executed after the activation process is complete.

            Dispatcher.BeginInvoke(
                new Action(() => ((System.Windows.Interop.IKeyboardInputSink)_browser).TabInto(new TraversalRequest(FocusNavigationDirection.First))),
                System.Windows.Threading.DispatcherPriority.Input);
        }

        /// <summary>
        /// Runs on every close, so the next start restores this placement instead of maximizing.
        /// </summary>
        private void MainWindow_Closing(object sender, EventArgs e)
        {
            // save the window position to the preferences file
            X3PreferencesHelper.SetPreference(
                typeof(MainWindow),
                "WindowPlacement",
                WindowPlacementHelpers.GetPlacement(this));
        }
    }
}
