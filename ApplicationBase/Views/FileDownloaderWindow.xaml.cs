/*
 * Dialog that starts its FileDownloaderViewModel's download on load. It closes with DialogResult
 * true on completion or false on cancellation, and disposes the view model when the window closes.
 */
using ApplicationBase.ViewModels;
using System;
using System.Windows;

namespace ApplicationBase.Views
{
    public partial class FileDownloaderWindow
    {
        public FileDownloaderWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FileDownloaderViewModel viewModel = (FileDownloaderViewModel)DataContext;
            // Removing the handlers first keeps them from being attached twice if Loaded is raised
            // more than once.
            viewModel.DownloadCompleted -= DataContext_DownloadCompleted;
            viewModel.DownloadCancelled -= DataContext_DownloadCancelled;

            viewModel.DownloadCompleted += DataContext_DownloadCompleted;
            viewModel.DownloadCancelled += DataContext_DownloadCancelled;
            viewModel.StartDownload();
        }

        private void DataContext_DownloadCancelled(object sender, EventArgs e)
        {
            DialogResult = false;
        }

        private void DataContext_DownloadCompleted(object sender, EventArgs e)
        {
            DialogResult = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            FileDownloaderViewModel viewModel = (FileDownloaderViewModel)DataContext;
            // Dispose runs on every close, whether the download finished, was cancelled or the
            // window was closed some other way.
            viewModel.Dispose();
        }
    }
}
