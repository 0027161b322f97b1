/*
 * Serves as the base WPF application. The constructor wires a startup handler and an
 * unhandled-dispatcher-exception handler. At startup the subclass supplies a main window, which is
 * then shown. Crashes are reported together with the session length. Subclasses provide product
 * metadata, the assembly used for version and location, and a logo control. Current and
 * AssemblyInfo cache their first result in static fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ApplicationBase.Services;
using ApplicationBase.Models;
using System.Reflection;

namespace ApplicationBase
{
    public abstract class QuadeTiaApplication : Application
    {       
        private IApplicationBaseWindow _mainApplicationBaseWindowWindow;
        private readonly DateTime _startTime;

        protected QuadeTiaApplication()
        {
            // Closing the window set as MainWindow ends the process, even if other windows stay
            // open.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            _startTime = DateTime.Now;

            Startup += QuadeTiaApplication_Startup;
            DispatcherUnhandledException += QuadeTiaApplication_DispatcherUnhandledException;
        }

        private void QuadeTiaApplication_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Elapsed time since construction, formatted with the constant "c" format; for
            // example, one hour, two minutes and 3.5 seconds gives "01:02:03.5000000".
            var ts = DateTime.Now - _startTime;
            var sessionDurationString = ts.ToString("c");
            MiscService.ReportError(this, sessionDurationString, e.Exception);
            // Set e.Handled as true to avoid double error reporting.
            e.Handled = true;
        }

        protected abstract IApplicationBaseWindow GetStartupWindow(string filePathToOpen);

        private void QuadeTiaApplication_Startup(object sender, StartupEventArgs e)
        {
            string filePathToOpen = null;
            // A single command-line argument is taken as the file to open. Zero or several
            // arguments start without a file.
            if (e.Args.Length == 1)
            {
                filePathToOpen = e.Args[0];
            }

            _mainApplicationBaseWindowWindow = GetStartupWindow(filePathToOpen);
            _mainApplicationBaseWindowWindow.ShowWindow();
        }

        public string LoadedAppComponentName { get; set; }

        /// <summary>
        /// Because this field is static, GetExecutingAssembly is called only once and every later
        /// read gets the same object.
        /// </summary>
        private static LightAssemblyInfo _assemblyInfo;

        public LightAssemblyInfo AssemblyInfo
        {
            get
            {
                if (_assemblyInfo == null)
                {
                    var executingAssembly = GetExecutingAssembly();
                    var assemblyName = executingAssembly.GetName().Name;
                    _assemblyInfo = new LightAssemblyInfo
                    {
                        AssemblyLocation = executingAssembly.Location,
                        AssemblyName = assemblyName
                    };
                }

                return _assemblyInfo;
            }
        }


        public abstract ProductMetaInfo ProductInfo { get; }

        protected abstract Assembly GetExecutingAssembly();

        public abstract ContentControl GetLogoWithText();

        private static QuadeTiaApplication _currentApp;

        /// <summary>
        /// Casts Application.Current and caches the result. This throws InvalidCastException if the
        /// running Application does not derive from this class.
        /// </summary>
        public static QuadeTiaApplication Current => _currentApp ?? (_currentApp = (QuadeTiaApplication)Application.Current);        
    }
}
