/*
 * Window shown for an exception. It builds an ErrorReportingViewModel from the exception, the
 * duration text and the calling app, and uses it as its DataContext. Both of its buttons end the
 * process with exit code 1.
 */
using System.Diagnostics;
using System.Windows;
using ApplicationBase.ViewModels;
using System;

namespace ApplicationBase.Views
{
    public partial class ErrorReportingWindow
    {
        private readonly QuadeTiaApplication _callingApp;

        public ErrorReportingWindow(QuadeTiaApplication callingApp, string durationStr, Exception ex)
        {            
            InitializeComponent();
            _callingApp = callingApp;              
            ErrorReportingViewModel viewModel = new ErrorReportingViewModel(ex, durationStr, callingApp);
            DataContext = viewModel;            
        }      

        private void btnQuit_Click(object sender, RoutedEventArgs e)
        {
            Environment.Exit(1);
        }

        private void btnRestart_Click(object sender, RoutedEventArgs e)
        {
            // Restart launches a new process from the assembly location before the current one
            // exits.
            Process.Start(_callingApp.AssemblyInfo.AssemblyLocation);
            Environment.Exit(1);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
        }        
    }
}
