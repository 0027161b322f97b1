/*
 * Holds the loaded hex file text for the main window, checks it, and turns it into two results, a
 * parsed record view and a memory map. The parse command runs both jobs in the background at once
 * with one shared progress reporter and one cancellation source, and switches the Parse button
 * into a Cancel Parsing button until both jobs end. A second press while busy cancels the run.
 * Each job publishes its result through the dispatcher and hides the progress bar once both
 * results are present or either job fails. The class also implements IProjectModel, so the host
 * application can load, save and reset the hex content.
 */
namespace Disassembler.AppComponent.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using ApplicationBase;
    using ApplicationBase.ViewControls;
    using Disassembler.AppComponent.ViewModels.DialogViewModels;
    using Disassembler.AppComponent.ViewModels.DTOs;
    using Disassembler.AppComponent.ViewModels.UserControlViewModels;
    using Disassembler.AppComponent.ViewModelToViewMessages;
    using Disassembler.AppComponent.Views.Dialogs;
    using FrameworkExtensions.MVVMCore;
    using FrameworkExtensions.MVVMCore.Command;
    using FrameworkExtensions.MVVMCore.Messaging;
    using QuadeTia.Explorer8051.Domain.BOs.DTOs;
    using QuadeTia.Explorer8051.Domain.Services;
    using QuadeTia.Explorer8051.Factories;


    
    public class MainViewModel : ViewModelBase, IDisposable, IProjectModel
    {
        #region private class

        /// <summary>
        /// Keys used to find entries in _imageButtonsWithDefaultAndBusyStates.
        /// </summary>
        private class imageButtonNames
        {
            public const string Parse = "Parse";
        }

        #endregion

        #region enum

        /// <summary>
        /// Tabs the main view can show; the memory map job selects MemoryMapViewTab and ResetData
        /// returns to HexFileTab.
        /// </summary>
        public enum ViewTabNames
        {
            HexFileTab,
            ParseViewTab,
            MemoryMapViewTab
        }

        #endregion

        #region data members

        private readonly IAlgorithmService _algorithmService;
        private RelayCommand _openReferenceWindowCommand;
        private RelayCommand _validateHexFileCommand;
        /// <summary>
        /// In the designer the bar starts at 20 so it can be seen; at run time it starts at 0.
        /// </summary>
        private double _progressValue = ViewModelBase.IsInDesignModeStatic ? 20 : 0;
        private RelayCommand _parseHexFileCommand;
        private string _loadedHexContent;
        private bool _showProgressbar;
        private ViewTabNames _selectedTab;
        private ParsedViewDisplayerViewModel _parsedResultModel;
        private MemoryMapViewDisplayerViewModel _memoryMapResultModel;
        private ImageButtonViewModel _parseButtonModel;
        private bool _isParsingBusy;
        /// <summary>
        /// Despite its name this is the CancellationTokenSource; a new one is made for every parse
        /// run, and both jobs share its token.
        /// </summary>
        private CancellationTokenSource _cancellationToken;
        /// <summary>
        /// One reporter is shared by both jobs, so the bar shows whichever job reported last.
        /// Progress&lt;T&gt; raises its event on the synchronization context captured when it is
        /// created.
        /// </summary>
        private readonly Progress<int> progress;

        /// <summary>
        /// Each entry pairs a button's idle look with its look while work can be cancelled. Images
        /// are found as application resources when the field is initialised, so those resources
        /// must exist by the time this class is constructed.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private readonly List<StatefulImageButton> _imageButtonsWithDefaultAndBusyStates =
            new List<StatefulImageButton>
            {
                //being used for parse button
                new StatefulImageButton
                {
                    Name = imageButtonNames.Parse,
                    DefaultState = new ImageButtonViewModel
                    {
                        ButtonImage = (System.Windows.Media.DrawingImage)Application.Current.FindResource("iconParse"),
                        ButtonText = "Parse",
                        ButtonTooltip = "Parse the Hex Code to the Meaningful Explanation",
                        ImageDimension = 24
                    },
                    TaskCancelState = new ImageButtonViewModel
                    {
                        ButtonImage = (System.Windows.Media.DrawingImage)Application.Current.FindResource("iconCancelParsing"),
                        ButtonText = "Cancel Parsing",
                        ButtonTooltip = "Cancel the parsing process",
                        ImageDimension = 24
                    }
                }
            };

        #endregion

        #region ctor

        public MainViewModel()
        {
            _algorithmService = CommonServiceLocator.Resolve<IAlgorithmService>();
            progress = new Progress<int>();
            progress.ProgressChanged += progress_ProgressChanged;
            // Single requires exactly one entry named Parse in the list.
            _parseButtonModel = _imageButtonsWithDefaultAndBusyStates.Where(x => x.Name == imageButtonNames.Parse).Select(x => x.DefaultState).Single();

        }

        private void progress_ProgressChanged(object sender, int e)
        {
            // Receives values from both background jobs through the shared progress reporter.
            ProgressValue = e;

        }
        #endregion


        #region public properties

        public ViewTabNames SelectedTab
        {
            get
            {
                return _selectedTab;
            }
            set
            {
                if (_selectedTab != value)
                {
                    _selectedTab = value;
                    OnPropertyChanged(() => SelectedTab);
                }
            }
        }

        public double ProgressValue
        {
            get
            {
                return _progressValue;
            }
            set
            {
                // Changes smaller than 0.001 are treated as no change and raise no notification.
                if (!(Math.Abs(_progressValue - value) < 0.001))
                {
                    _progressValue = value;
                    OnPropertyChanged(() => ProgressValue);
                }
            }
        }

        public bool ShowProgressBar
        {
            get
            {
                return _showProgressbar;
            }
            set
            {
                if (_showProgressbar != value)
                {
                    _showProgressbar = value;
                    OnPropertyChanged(() => ShowProgressBar);
                }
            }
        }

        public string LoadedHexContent
        {
            get
            {
                return _loadedHexContent;
            }
            set
            {
                if (_loadedHexContent != value)
                {
                    _loadedHexContent = value;
                    OnPropertyChanged(() => LoadedHexContent);
                }
            }
        }

        public ParsedViewDisplayerViewModel ParsedResultModel
        {
            get
            {
                return _parsedResultModel;
            }
            set
            {
                if (!Equals(_parsedResultModel, value))
                {
                    _parsedResultModel = value;
                    OnPropertyChanged(() => ParsedResultModel);
                }
            }
        }

        public MemoryMapViewDisplayerViewModel MemoryMapResultModel
        {
            get
            {
                return _memoryMapResultModel;
            }
            set
            {
                if (!Equals(_memoryMapResultModel, value))
                {
                    _memoryMapResultModel = value;
                    OnPropertyChanged(() => MemoryMapResultModel);
                }
            }
        }

        public ImageButtonViewModel ParseButtonModel
        {
            get
            {
                return _parseButtonModel;
            }
            set
            {
                if (!Equals(_parseButtonModel, value))
                {
                    _parseButtonModel = value;
                    OnPropertyChanged(() => ParseButtonModel);
                }
            }
        }


        #endregion

        #region commands

        /// <summary>
        /// Only reports the result in a message box; it neither blocks parsing nor changes state.
        /// </summary>
        public RelayCommand ValidateHexFileCommand
        {
            get
            {
                return _validateHexFileCommand ?? (_validateHexFileCommand = new RelayCommand(() =>
                {
                    string resultMessage;
                    if (string.IsNullOrWhiteSpace(LoadedHexContent))
                    {
                        resultMessage = "You did not load any Hex File content to validate!";
                    }
                    else
                    {
                        if (_algorithmService.ValidateHexFileContent(LoadedHexContent))
                        {
                            resultMessage = "The loaded Hex file content is VALID.";
                        }
                        else
                        {
                            resultMessage = "The loaded Hex file content is INVALID!";
                        }
                    }
                    CustomMessageBox.ShowInfo(resultMessage, "Validation Result");

                }));
            }
        }

        public RelayCommand OpenReferenceWindowCommand
        {
            get
            {
                // A new dialog view model is made for every opening; setting SelectedHexCode to
                // "00" runs a lookup, so the dialog opens showing the instruction for hex 00.
                return _openReferenceWindowCommand ?? (_openReferenceWindowCommand = new RelayCommand(() =>
                {
                    Messenger.Default.Send(new ShowWindowMessage(DialogFactory.DialogNames.AssemblyReference,
                        new AssemblyReferenceViewModel
                        {
                            SelectedHexCode = "00"
                        }));
                }));
            }
        }

        public RelayCommand ParseHexFileCommand
        {
            get
            {
                return _parseHexFileCommand ?? (_parseHexFileCommand = new RelayCommand(async () =>
                {
                    // While a run is active the same button acts as Cancel: it signals the shared
                    // token and returns, and the awaiting run below then restores the button.
                    if (_isParsingBusy && _cancellationToken != null)
                    {
                        _cancellationToken.Cancel();
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(LoadedHexContent))
                    {
                        CustomMessageBox.ShowInfo("Hex content is empty", "Validation Result");
                        return;
                    }
                    // Content is validated here once, which is why both jobs are started with
                    // false.
                    if (!_algorithmService.ValidateHexFileContent(LoadedHexContent))
                    {
                        CustomMessageBox.ShowInfo("The loaded Hex file content is INVALID!", "Validation Result");
                        return;
                    }

                    _isParsingBusy = true;
                    _cancellationToken = new CancellationTokenSource();
                    ShowProgressBar = true;
                    // Both results are cleared first because each job checks for a null result to
                    // decide whether the progress bar must stay visible.
                    MemoryMapResultModel = null;
                    ParsedResultModel = null;
                    ParseButtonModel =
                        _imageButtonsWithDefaultAndBusyStates.Where(x => x.Name == imageButtonNames.Parse)
                            .Select(x => x.TaskCancelState)
                            .Single();

                    // The two jobs run at the same time; the command waits until both have ended.
                    await System.Threading.Tasks.Task.WhenAll(parseHexFile(false), generateMemoryMap(false));

                    // This runs when both jobs have finished, failed or been cancelled, so the
                    // button shows Cancel Parsing while work is still running.
                    _isParsingBusy = false;
                    // The list's default state is restored, giving the Parse look back.
                    ParseButtonModel =
                        _imageButtonsWithDefaultAndBusyStates.Where(x => x.Name == imageButtonNames.Parse)
                            .Select(x => x.DefaultState)
                            .Single();
                }));
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Parses the loaded hex text in the background and publishes the parsed view. The command
        /// validates the text itself, so it passes false to skip a second check. Any exception is
        /// shown in a message box, so the returned task never faults.
        /// </summary>
        private async System.Threading.Tasks.Task parseHexFile(bool validateHexContent = true)
        {

            try
            {
                // Uses the token and progress reporter of the current run.
                ParseResult theResult = await _algorithmService.ParseHexFileContentAsync(
                    LoadedHexContent,
                    _cancellationToken.Token,
                    progress,
                    validateHexContent);

                // The result is applied on the UI thread at ContextIdle priority, and awaiting the
                // operation keeps the task running until the view model is built.
                await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate
                {
                    ParsedResultModel = new ParsedViewDisplayerViewModel
                    {
                        AllAddresses = theResult.RecordStartAddresses.ToArray(),
                        CoveredAreaInBytes = theResult.CoveredAreaInBytes,
                        OccupiedSizeInBytes = theResult.OccupiedSizeInBytes,
                        RecordViews = new ObservableCollection<ParsedSingleLineForParsedView>(theResult.RecordViews)
                    };
                    if (theResult.RecordStartAddresses != null && theResult.RecordStartAddresses.Count > 0)
                    {
                        // The first record address is selected only when at least one address
                        // exists.
                        ParsedResultModel.SelectedAddress = theResult.RecordStartAddresses[0];
                    }

                    // When this job finishes and the memory map is still null, the bar stays
                    // visible; once both results are set, or the other job has hidden it, it is hidden.
                    ShowProgressBar = ShowProgressBar && (MemoryMapResultModel == null || ParsedResultModel == null);
                }));
            }
            catch (OperationCanceledException e)
            {
                // Cancellation hides the bar and shows the message; because each job catches it
                // separately, a cancel can show one message per job still running.
                ShowProgressBar = false;
                CustomMessageBox.ShowError(e.Message, "");
            }
            catch (Exception e)
            {
                ShowProgressBar = false;
                CustomMessageBox.ShowError(e.Message, "Error occured while parsing.");
            }
        }

        /// <summary>
        /// Works like parseHexFile but builds the memory map result and then switches to the memory
        /// map tab; failures are likewise caught and shown, so its task does not fault either.
        /// </summary>
        private async System.Threading.Tasks.Task generateMemoryMap(bool validateHexContent = true)
        {

            try
            {
                MemoryMapResult theResult = await _algorithmService.GenerateMemoryMapFromHexFileContentAsync(
                    LoadedHexContent,
                    _cancellationToken.Token,
                    progress,
                    validateHexContent);

                await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate
                {
                    MemoryMapResultModel = new MemoryMapViewDisplayerViewModel
                    {
                        AllAddresses = theResult.RecordStartAddresses.ToArray(),
                        CoveredAreaInBytes = theResult.CoveredAreaInBytes,
                        OccupiedSizeInBytes = theResult.OccupiedSizeInBytes,
                        RecordViews = new ObservableCollection<ParsedSingleLineForMemoryView>(theResult.RecordViews)
                    };
                    // The memory map tab is selected whenever this job finishes.
                    SelectedTab = ViewTabNames.MemoryMapViewTab;
                    if (theResult.RecordStartAddresses != null && theResult.RecordStartAddresses.Count > 0)
                    {
                        MemoryMapResultModel.SelectedAddress = theResult.RecordStartAddresses[0];
                    }

                    // Same rule as the parse job: the bar stays visible only while the other
                    // result is still null.
                    ShowProgressBar = ShowProgressBar && (MemoryMapResultModel == null || ParsedResultModel == null);
                }));
            }
            catch (OperationCanceledException e)
            {
                ShowProgressBar = false;
                CustomMessageBox.ShowError(e.Message, "");
            }
            catch (Exception e)
            {
                ShowProgressBar = false;
                CustomMessageBox.ShowError(e.Message, "Error occured while generating memory map.");
            }
        }

        #endregion

        #region cleanup

        public void Dispose()
        {
            // Only the algorithm service is released; the instance should not run commands
            // afterwards.
            _algorithmService.Dispose();
        }

        #endregion

        #region IProjectModel members
        public string AppName { get; set; }

        public string AppAssemblyFilePath { get; set; }

        public string AppAssemblyVersion { get; set; }

        public string ProblemStatement { get; set; }

        public bool IsThisProjectLoadedFromAFile { get; set; }

        public string LoadedProjectFilePath { get; set; }

        /// <summary>
        /// Used by FileDialogFilter; for example the filter begins "Hex files (*.hex)|*.hex".
        /// </summary>
        public string ProjectExtension { get { return "hex"; } }

        public string OpenFileDialogHeader { get { return "Open Hex File"; } }

        public string SaveFileDialogHeader { get { return "Save Hex File"; } }

        /// <summary>
        /// Content that is empty or only whitespace counts as an empty project.
        /// </summary>
        public bool IsProjectEmpty
        {
            get { return string.IsNullOrWhiteSpace(LoadedHexContent); }
        }

        public string FileDialogFilter
        {
            get { return string.Format("Hex files (*.{0})|*.{0}|Text Files (.txt)|*.txt|All Files (*.*)|*.*", ProjectExtension); }
        }

        public bool IsBusyInProcessing { get; set; }

        public void PerformTaskAfterLoadingFile(string fileContent)
        {
            // Only the text is replaced; earlier parse results stay until the next parse or reset.
            LoadedHexContent = fileContent;
        }

        public string GetContentForSave()
        {
            return LoadedHexContent;
        }

        public void DisposeInstance()
        {
        }

        /// <summary>
        /// Clears the project state and cancels any running parse. _isParsingBusy is cleared at
        /// once, so the next Parse press starts a new run instead of cancelling, even if the
        /// cancelled jobs have not ended yet.
        /// </summary>
        public void ResetData()
        {
            ProblemStatement = string.Empty;
            LoadedProjectFilePath = string.Empty;
            IsThisProjectLoadedFromAFile = false;
            IsBusyInProcessing = false;
            _isParsingBusy = false;
            if(_cancellationToken != null)
            _cancellationToken.Cancel();
            LoadedHexContent = string.Empty;
            SelectedTab = ViewTabNames.HexFileTab;
            ParsedResultModel = null;
            MemoryMapResultModel = null;
        }

        #endregion

    }
}
