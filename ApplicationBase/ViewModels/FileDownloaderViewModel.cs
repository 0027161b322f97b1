/*
 * Downloads an update file from a remote URL to a local path and exposes the progress percent,
 * speed and byte counts for a view. A caller constructs it, subscribes to DownloadCompleted or
 * DownloadCancelled, and calls StartDownload, which begins an asynchronous WebClient download.
 * WebClient's progress and completion events then drive the properties and the two outcome events.
 * CancelCommand asks for confirmation before cancelling, and the completion handler disposes the
 * client before raising an event.
 */
using System;
using System.Net;
using System.Windows.Controls;
using FrameworkExtensions;
using FrameworkExtensions.MVVMCore;
using FrameworkExtensions.MVVMCore.Command;
using System.ComponentModel;
using ApplicationBase.Models;
using ApplicationBase.ViewControls;

namespace ApplicationBase.ViewModels
{
    public class FileDownloaderViewModel : ViewModelBase, IDisposable
    {
        private readonly string _localFileSavePath;
        private readonly string _remoteDownloadUrl;
        private WebClient _webClient;

        private ContentControl _productLogo;
        private string _downloadSpeedInfo;
        private int _downloadProgressPercent;
        private string _downloadAmountInfo;
        private RelayCommand _cancelCommand;
        private string _newVersionNumber;
        /// <summary>
        /// Time of the last speed sample. It is null until the first sample, so the first interval
        /// is measured from _downloadStartTime.
        /// </summary>
        private DateTime? _lastDownloadSpeedUpdate;
        private long _lastDownloadedBytes;
        /// <summary>
        /// Last computed speed, returned again when the elapsed time's seconds component is zero,
        /// as for any interval under one second.
        /// </summary>
        private long _lastBytesPerSecond;
        private DateTime _downloadStartTime;

        public event EventHandler<EventArgs> DownloadCompleted;

        public event EventHandler<EventArgs> DownloadCancelled;

        public FileDownloaderViewModel(string newVersionNumber, string localFileSavePath, string remoteDownloadUrl)
        {
             
             _localFileSavePath = localFileSavePath;
            _remoteDownloadUrl = remoteDownloadUrl;
            ProductLogo = QuadeTiaApplication.Current.GetLogoWithText();
            NewVersionNumber = CommonUtils.GetFriendlyDisplayVersionString(newVersionNumber);
        }

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(doCancel));

        /// <summary>
        /// Creates a fresh WebClient on each call; unsubscribing before subscribing leaves exactly
        /// one handler of each kind on it. The start time is recorded before the download begins,
        /// so the first speed sample has a base.
        /// </summary>
        public void StartDownload()
        {
            _webClient = new WebClient();
            _webClient.DownloadProgressChanged -= webClientDownloadProgressChanged;
            _webClient.DownloadFileCompleted -= webClientDownloadFileCompleted;

            _webClient.DownloadProgressChanged += webClientDownloadProgressChanged;
            _webClient.DownloadFileCompleted += webClientDownloadFileCompleted;
            _downloadStartTime = DateTime.Now;
            _webClient.DownloadFileAsync(new Uri(_remoteDownloadUrl), _localFileSavePath);
        }

        /// <summary>
        /// Disposes the client first, then raises exactly one outcome event. An error that is not a
        /// cancellation shows an error box and raises DownloadCancelled. A cancellation raises
        /// DownloadCancelled without a message. Only a clean finish raises DownloadCompleted.
        /// </summary>
        private void webClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Dispose();

            if (e.Error != null && !e.Cancelled)
            {
                CustomMessageBox.ShowError(e.Error.Message, "Error Downloading");
                DownloadCancelled?.Invoke(sender, e);
                return;
            }

            if (e.Cancelled)
            {
                DownloadCancelled?.Invoke(sender, e);
                return;
            }

            DownloadCompleted?.Invoke(sender, e);
        }

        private void webClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            var bytesPerSecond = calculateDownloadSpeedInBytesPerSecond(e);
            DownloadProgressPercent = e.ProgressPercentage;
            DownloadSpeedInfo = "Downloading at : " + CommonUtils.GetBytesToMeaningfulString(bytesPerSecond) + " / s";
            DownloadAmountInfo = CommonUtils.GetBytesToMeaningfulString(e.BytesReceived) + " / " +
                                 CommonUtils.GetBytesToMeaningfulString(e.TotalBytesToReceive);
        }

        /// <summary>
        /// Divides the bytes received since the last sample by the whole-seconds component of the
        /// elapsed time: 600,000 more bytes after 2.4 seconds gives 600,000 / 2 = 300,000 bytes per
        /// second. Only a computed sample moves the baseline bytes and time forward. A skipped
        /// sample leaves them unchanged, so its bytes count toward the next sample.
        /// </summary>
        private long calculateDownloadSpeedInBytesPerSecond(DownloadProgressChangedEventArgs e)
        {
            var currentTime = DateTime.Now;
            var timeSpan = currentTime - (_lastDownloadSpeedUpdate ?? _downloadStartTime);
            if (timeSpan.Seconds == 0)
                return _lastBytesPerSecond;

            var bytesPerSecond = (e.BytesReceived - _lastDownloadedBytes) / timeSpan.Seconds;
            _lastDownloadedBytes = e.BytesReceived;
            _lastDownloadSpeedUpdate = currentTime;
            _lastBytesPerSecond = bytesPerSecond;

            return bytesPerSecond;
        }

        /// <summary>
        /// Cancels only when the user answers True; the cancellation then arrives through the
        /// completion handler as a cancelled result.
        /// </summary>
        private void doCancel()
        {
            if (CustomMessageBox.Confirm("Are you sure you want to cancel downloading ?", "Cancel Confirmation") == CustomMessageBoxResult.True)
                _webClient.CancelAsync();
        }

        public string NewVersionNumber
        {
            get { return _newVersionNumber; }
            set
            {
                if (_newVersionNumber != value)
                {
                    _newVersionNumber = value;
                    OnPropertyChanged("NewVersionNumber");
                }
            }
        }
        public string DownloadSpeedInfo
        {
            get { return _downloadSpeedInfo; }
            set
            {
                if (_downloadSpeedInfo != value)
                {
                    _downloadSpeedInfo = value;
                    OnPropertyChanged("DownloadSpeedInfo");
                }
            }
        }

        public string DownloadAmountInfo
        {
            get { return _downloadAmountInfo; }
            set
            {
                if (_downloadAmountInfo != value)
                {
                    _downloadAmountInfo = value;
                    OnPropertyChanged("DownloadAmountInfo");
                }
            }
        }

        public int DownloadProgressPercent
        {
            get { return _downloadProgressPercent; }
            set
            {
                if (_downloadProgressPercent != value)
                {
                    _downloadProgressPercent = value;
                    OnPropertyChanged("DownloadProgressPercent");
                }
            }
        }

        public ContentControl ProductLogo
        {
            get { return _productLogo; }
            set
            {
                if (!Equals(_productLogo, value))
                {
                    _productLogo = value;
                    OnPropertyChanged("ProductLogo");
                }
            }
        }
        
        public void Dispose()
        {
            if (_webClient != null)
            {
                _webClient.DownloadProgressChanged -= webClientDownloadProgressChanged;
                _webClient.DownloadFileCompleted -= webClientDownloadFileCompleted;
                _webClient.Dispose();
            }
        }
    }
}
