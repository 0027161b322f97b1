namespace Disassembler.AppComponent.Views
{
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using ApplicationBase;
    using ApplicationBase.Services;
    using Disassembler.AppComponent.ViewModels;
    using Disassembler.AppComponent.ViewModelToViewMessages;
    using Disassembler.AppComponent.Views.Dialogs;
    using Fluent;
    using FrameworkExtensions.MVVMCore.Messaging;

    /// <summary>
    /// The disassembler module hosted by the base window: its view, its project model and its
    /// ribbon tab.
    /// </summary>
    public partial class ucMainComponent : UserControl, IAppComponent, IAppSpecificRibbonTabResources
    {
        #region data members

        private readonly MainViewModel _viewModel;

        private readonly RibbonTabItem _ribbonTab;

        private IApplicationBaseWindow _baseWindow;

        #endregion

        #region ctor

        public ucMainComponent()
        {
            InitializeComponent();
            _viewModel = new MainViewModel();
            DataContext = _viewModel;
            // The tab lives in the base window's ribbon, outside this control, so it gets the view
            // model directly.
            _ribbonTab = new ucRibbonTab { DataContext = _viewModel };
            Messenger.Default.Register<ShowWindowMessage>(this, showWindow);
        }

        #endregion

        #region methods

        /// <summary>
        /// Opens the dialog a view model asked for, owned by the window that hosts this control.
        /// </summary>
        private void showWindow(ShowWindowMessage message)
        {
            Window dialog = DialogFactory.CreateDialog(message.DialogName, message.ViewModel);
            dialog.Owner = Window.GetWindow(this);
            dialog.Show();
        }

        #endregion

        #region IAppComponent members

        public void Initialize(IApplicationBaseWindow baseWindow)
        {
            _baseWindow = baseWindow;
        }

        /// <summary>
        /// Must match an entry of AppComponentDocUrls in the business resources.
        /// </summary>
        public string AppComponentName => "Disassembler";

        public IProjectModel ProjectViewModel => _viewModel;

        public IAppSpecificRibbonTabResources RibbonTabResources => this;

        public string[] AdvertisingProductKeys => new[] { ProductKeys.HexExplorer8051 };

        public Task LoadProjectFromFilePath(string jsonPath)
        {
            return FileMenuService.LoadProjectWithFilePath<MainViewModel>(_baseWindow, _viewModel, jsonPath);
        }

        public Task OpenProject()
        {
            return FileMenuService.OpenProject<MainViewModel>(_baseWindow, _viewModel);
        }

        public void CloseProject()
        {
            _viewModel.ResetData();
        }

        public void PrepareViewAfterLoadingTheMainComponent()
        {
        }

        public void PrepareViewAfterLoadingAFile()
        {
            _baseWindow.ExpandAndSelectRibbonTab(_ribbonTab);
        }

        public void BaseWindowLocationChanged()
        {
        }

        #endregion

        #region IAppSpecificRibbonTabResources members

        public RibbonTabItem[] GetRibbonTabs()
        {
            return new[] { _ribbonTab };
        }

        public RibbonTabItem SelectedTabAfterLoading => _ribbonTab;

        public void Dispose()
        {
        }

        #endregion
    }
}
