/*
 * Sends a caught exception to the error-reporting server and exposes status text, a busy flag and
 * a success flag for the view. The exception and the calling application are supplied at
 * construction. SubmitErrorCommand runs submitError, which hands the report to a Communicator on a
 * worker thread and then sets Status and ReportingSucceeded from the outcome.
 */
using System;
using System.Threading.Tasks;
using FrameworkExtensions.MVVMCore;
using FrameworkExtensions.MVVMCore.Command;
using ApplicationBase.WebCommunicator;
using Exception = System.Exception;

namespace ApplicationBase.ViewModels
{
    public class ErrorReportingViewModel : ViewModelBase
    {
        #region Private Fields

        private string _status;
        private RelayCommand _submitErrorCommand;
        private readonly Exception _thrownException;
        private readonly QuadeTiaApplication _callingApp;
        private bool _isBusy;
        private bool _reportingSucceeded;

        #endregion //Private Fields

        #region CONSTRUCTORS

        /// <summary>
        /// Leaves the exception null, so submitting from an instance built this way does nothing.
        /// </summary>
        public ErrorReportingViewModel()
        {
        }

        public ErrorReportingViewModel(Exception thrownException, string durationStr, QuadeTiaApplication callingApp) : this()
        {
            _thrownException = thrownException;
            _callingApp = callingApp;
            // Attaches the run duration to the exception so it travels with the report.
            // IDictionary.Add throws if the exception's Data already holds this key, and a null
            // exception also throws here.
            _thrownException.Data.Add("Duration of Application Run", durationStr);
        }

        #endregion //CONSTRUCTORS

        #region Commands

        public RelayCommand SubmitErrorCommand => _submitErrorCommand ?? (_submitErrorCommand = new RelayCommand(async () =>
        {
            await submitError();
        }));

        /// <summary>
        /// IsBusy stays true from before the call until the finally block, whatever the outcome. A
        /// successful report sets Status to the server's returned text plus a restart request and
        /// flags success. Any exception, including a network failure, only sets a retry-later
        /// message and leaves ReportingSucceeded unchanged.
        /// </summary>
        private async Task submitError()
        {
            if (_thrownException == null)
                return;

            Status = "Submitting error to our server. Please wait...";
            IsBusy = true;
            try
            {
                // The communicator is created and called inside Task.Run, so its work starts off
                // the UI thread.
                var successMessage = await Task.Run(async () =>
                {
                    var communicator = new Communicator(_callingApp.ProductInfo.ProductKey, _callingApp.AssemblyInfo.ProductVersion);
                    var result = await communicator.ReportErrorAsync(_thrownException, "", "", "").ConfigureAwait(true);

                    return result;
                });
                
                successMessage += " Please Restart the Application.";
                Status = successMessage;
                ReportingSucceeded = true;
            }
            catch
            {
                Status = "Sorry! Looks like the Internet Connection is down or Server is Busy. No worries. You can report next time.";
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion //Commands

        #region Properties

        public bool ReportingSucceeded
        {
            get { return _reportingSucceeded; }
            set
            {
                if (_reportingSucceeded != value)
                {
                    _reportingSucceeded = value;
                    OnPropertyChanged("ReportingSucceeded");
                }
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        #endregion //Properties
    }
}
