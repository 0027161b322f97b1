/*
 * Hosts either a single app component or a dashboard in one content placeholder, and wires the
 * ribbon tabs, file and help menus, licensing menus and a rotating advertisement button around it.
 * Before the window loads, callers set the dashboard through SetDashboardComponent or a component
 * through SetAppComponent. The Loaded handler then shows one of them and starts a background task
 * that records run timestamps, checks the license or trial, and checks for updates at most once a
 * day. The project view model taken from the loaded component is shared state read by Closing,
 * NavigateToHome, the menu handlers and the busy indicator. Going back to the dashboard removes
 * the component's ribbon tabs and clears the component reference.
 */
using ApplicationBase.Services;
using ApplicationBase.Tools;
using ApplicationBase.ViewControls;
using ApplicationBase.WebCommunicator;
using ApplicationBase.WebCommunicator.ProxyModels;
using ApplicationBase.WindowManager;
using FrameworkExtensions;
using Fluent;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ApplicationBase.Models;

namespace ApplicationBase.Views
{
	/// <summary>
	/// Interaction logic for ApplicationBaseWindow.xaml
	/// </summary>
	public partial class ApplicationBaseWindow : MetroWindow, IApplicationBaseWindow
	{
		#region Fields

		/// <summary>
		/// Read once from the current application object; its key, free flag and license parameters
		/// decide folder preparation, licensing checks and which menus are visible.
		/// </summary>
		private ProductMetaInfo _productInfo;
		/// <summary>
		/// Path from the constructor or from SetAppComponent; cleared once the component has loaded
		/// it, so later component loads do not reopen it.
		/// </summary>
		private string _projectFileToLoad;
		/// <summary>
		/// Null while the dashboard is shown, because performOperationAfterDashboardIsLoaded resets
		/// it; otherwise it holds the loaded component's ProjectViewModel.
		/// </summary>
		private IProjectModel _projectViewModel;
		/// <summary>
		/// Set when the user picks Save while closing; the next Closing event then passes straight
		/// through, and SaveActionExecuted shuts the application down when it sees the flag.
		/// </summary>
		private bool _windowClosePending;
		/// <summary>
		/// Gates showNextAdvertisement; only setAdvertisementButton sets it, and only when the
		/// component has at least one advertising key.
		/// </summary>
		private bool _showingAdvertisements;
		/// <summary>
		/// Lets the first Activated event hide the advertisement button instead of rotating it.
		/// </summary>
		private bool _isActivatedAfterSplash;
		private IAppComponent _loadedAppComponent;
		private DashboardControllerBase _loadedDashboardController;
		private IDashboardFactory _dashboardFactory;
		/// <summary>
		/// Starts at -1 so the first call to showNextAdvertisement picks index 0.
		/// </summary>
		private int _lastAdvertisementProductKeyIndex = -1;

		#endregion Fields

		#region Ctors

		/// <summary>
		/// The path may be null or empty; the Loaded handler checks that the file exists before
		/// using it.
		/// </summary>
		public ApplicationBaseWindow(string projectFilePath)
		{
			this.InitializeComponent();
			this.initializeVariables(projectFilePath);
		}

		#endregion Ctors

		#region Private Methods

		private void initializeVariables(string projectFilePath)
		{
			_productInfo = QuadeTiaApplication.Current.ProductInfo;
			_projectFileToLoad = projectFilePath;
		}

		/// <summary>
		/// Prepares the product folder first, before any settings or license file under it is read.
		/// If a file path was given, exists and a dashboard controller is present, the controller
		/// receives the file and the placeholder is not filled here.
		/// </summary>
		private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
		{
			string productKey = _productInfo.ProductKey;
			ProductService.PrepareProductFolder(productKey);

			if (!string.IsNullOrEmpty(_projectFileToLoad) && File.Exists(_projectFileToLoad) && _loadedDashboardController != null)
			{
				_loadedDashboardController.LoadComponentAndProjectBasedOnExtension(_projectFileToLoad);
			}
			else
			{
				this.SetWindowTitle(this.BaseWindowTitle);
				if (_loadedAppComponent != null)
				{
					this.contentPlaceHolder.Content = _loadedAppComponent;
					performOperationAfterAppComponentIsLoaded();
				}
				else if (_loadedDashboardController != null)
				{
					this.contentPlaceHolder.Content = _dashboardFactory.CreateDashboardComponent(_loadedDashboardController);
					performOperationAfterDashboardIsLoaded();
				}
				else
				{
					// Reached when neither SetAppComponent nor SetDashboardComponent was called
					// before the window loaded.
					throw new Exception("Invalid State. If the Dashboard Factory is not available then _loadedAppComponent must not be null.");
				}
			}

			// Free products hide the purchase and register menus at once; paid products wait for
			// the background license check.
			if (_productInfo.IsFree)
			{
				ExecuteLogicForNonPurchaseRequiredApp();
			}

			// Runs last and off the UI thread, so the window appears before the license and update
			// work finishes.
			this.licenseAndUpdateCheck(productKey);
		}

		/// <summary>
		/// Runs on the thread pool and reaches the UI only through the Dispatcher. Settings are
		/// loaded, changed and saved again within the same task.
		/// </summary>
		private void licenseAndUpdateCheck(string productKey)
		{
			Task.Run(() =>
			{
				ProductUserSettingData productSettingData =
					ProductService.LoadAppSettings(productKey);

				// The first-run time is written only once, and the trial period is measured from
				// it.
				if (!productSettingData.FirstRunTimeStamp.HasValue)
				{
					productSettingData.FirstRunTimeStamp = DateTime.Now;
				}
				productSettingData.LastRunTimeStamp = DateTime.Now;

				//Licensing and Product Activation Logic START
				bool thisAppMustExit = false;
				if (!_productInfo.IsFree)
				{
					bool hasValidLicenseKey =
							LicensingService.IsValidLicenseKeyInstalled(_productInfo.LicenseParameters,
																		ProductService.GetLicenseKeyFilePath(productKey));
					if (hasValidLicenseKey)
					{
						// BeginInvoke queues the menu update without making the background task
						// wait for it.
						this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
													new Action(this.ExecuteLogicForNonPurchaseRequiredApp));
					}
					else
					{
						TrialPeriodInfo trialPeriodInfo =
							new TrialPeriodInfo(productSettingData.FirstRunTimeStamp,
												this._productInfo.EvaluationDays);
						if (trialPeriodInfo.IsTrialExpired)
						{
							// Invoke blocks the background task until the license dialog closes,
							// so thisAppMustExit is set before the update check and the save read
							// it.
							this.Dispatcher.Invoke(DispatcherPriority.Background,
								new Action(() =>
								{
									bool registrationSucceed =
										HelpMenuService.RegisterWithLicenseKey(this,
																			   "Evaluation Period Expired. Please provide a License Key to unlock this software.");
									thisAppMustExit = !registrationSucceed;
								}));
						}
					}
				}
				//Licensing and Product Activation Logic END


				//Program is not forcefully closed in previous step here doing a check for new update version.
				if (!thisAppMustExit && productSettingData.CheckForUpdateAutomatically
					&& productSettingData.LastTimeCheckedUpdateAutomatically.Date != DateTime.Today)
				{
					// Stamped before the request, so a failed check still counts for today. With
					// the date comparison above, this allows at most one automatic check per
					// calendar day.
					productSettingData.LastTimeCheckedUpdateAutomatically = DateTime.Now;
					Communicator comm = new Communicator(_productInfo.ProductKey,
														  QuadeTiaApplication.Current.AssemblyInfo.ProductVersion);
					try
					{
						// Blocking on Result only holds the background thread. Any exception from
						// the check is caught and ignored, so startup goes on.
						UpdateCheckInfo updateResult = comm.CheckForUpdateAsync().Result;
						if (updateResult.HasNewUpdate)
						{
							this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
								new Action(() =>
								{
									HelpMenuService.PromptForDownloadingNewUpdate(updateResult);
								}));
						}
					}
					catch
					{

					}
				}

				// Saved even when the app is about to exit, so the updated timestamps persist.
				ProductService.SaveAppSettings(productSettingData, productKey);

				if (thisAppMustExit)
				{
					// Ends the process from the background thread with the current exit code after
					// the settings are saved.
					Environment.Exit(Environment.ExitCode);
				}
			});
		}

		/// <summary>
		/// Only an app component receives window moves; the dashboard is not notified.
		/// </summary>
		private void RibbonWindow_OnLocationChanged(object sender, EventArgs e)
		{
			this._loadedAppComponent?.BaseWindowLocationChanged();
		}

		/// <summary>
		/// With no project view model, Closing, the busy indicator and the menu handlers skip
		/// project handling.
		/// </summary>
		private void performOperationAfterDashboardIsLoaded()
		{
			_projectViewModel = null;
			this.setVisibilityOfMenusBasedOnStatus(isAppComponent: false);
		}

		/// <summary>
		/// Initialize(this) runs first, so the component has its window before its view model is
		/// read. The ribbon panel, menus and tabs are set up before a file is loaded. Otherwise an
		/// empty view is prepared and the component's preferred tab is selected.
		/// </summary>
		private void performOperationAfterAppComponentIsLoaded()
		{
			_loadedAppComponent.Initialize(this);
			_projectViewModel = _loadedAppComponent.ProjectViewModel;

			this.prepareRibbonTabPanelItemForLoadedAppComponent();
			this.setVisibilityOfMenusBasedOnStatus(isAppComponent: true);
			this.setupRibbonItemsForLoadedAppComponent();

			if (!string.IsNullOrEmpty(_projectFileToLoad) && File.Exists(_projectFileToLoad))
			{
				_loadedAppComponent.LoadProjectFromFilePath(_projectFileToLoad);
				_projectFileToLoad = null;
			}
			else
			{
				_loadedAppComponent.PrepareViewAfterLoadingTheMainComponent();
				if (_loadedAppComponent.RibbonTabResources?.SelectedTabAfterLoading != null)
				{
					this.ExpandAndSelectRibbonTab(_loadedAppComponent.RibbonTabResources.SelectedTabAfterLoading);
				}
			}
		}

		/// <summary>
		/// async void handler: e.Cancel must be set before the first await, because WPF reads it as
		/// soon as the handler returns at that await. On Save the close is cancelled and the
		/// pending flag is set, so the shutdown comes later from SaveActionExecuted.
		/// </summary>
		private async void RibbonWindow_Closing(object sender, CancelEventArgs e)
		{
			if (_windowClosePending)
			{
				return;
			}

			if (_projectViewModel != null)
			{
				// Prompts only when the project has content or came from a file, so a new,
				// untouched project closes without a question.
				if (!_projectViewModel.IsProjectEmpty || _projectViewModel.IsThisProjectLoadedFromAFile)
				{
					//Ask user to save/discard any changes that has happened in the current session.
					CustomMessageBoxResult result =
						CustomMessageBox.QuestionWithCustomAnswer("Do you want to Save the Project ?", _productInfo.ProductName,
																	"Save", "Don't Save");

					switch (result)
					{
						case CustomMessageBoxResult.True: //Save
							e.Cancel = true;
							_windowClosePending = true;
							await FileMenuService.SaveProject(this, _projectViewModel);
							_projectViewModel?.DisposeInstance();
							return;

						case CustomMessageBoxResult.False: //User doesn't want to save. 
							// The close goes ahead and the project is disposed without saving.
							_projectViewModel.DisposeInstance();
							return;

						case CustomMessageBoxResult.Cancel:
							// The close is aborted and nothing is disposed.
							e.Cancel = true;
							return;

						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			// Reached in dashboard mode (null view model) or for an empty, unsaved project.
			_projectViewModel?.DisposeInstance();
		}

		/// <summary>
		/// Minimizes the ribbon only when the component supplies tabs and none of them is visible.
		/// With no component or no tab array, the ribbon is expanded. For example, two tabs that
		/// are both collapsed minimize it, and one visible tab expands it.
		/// </summary>
		public void CollapseRibbonTabIfNoAppSpecificTabVisible()
		{
			var tabItems = this._loadedAppComponent?.RibbonTabResources?.GetRibbonTabs();
			if (tabItems != null && !tabItems.Any(x => x.IsVisible || x.Visibility == Visibility.Visible))
			{
				this.MainWindowRibbon.IsMinimized = true;
			}
			else
			{
				if (this.MainWindowRibbon.IsMinimized)
				{
					this.MainWindowRibbon.IsMinimized = false;
				}
			}
		}

		/// <summary>
		/// Expands the ribbon first if it is minimized, so the selected tab is actually shown.
		/// </summary>
		public void ExpandAndSelectRibbonTab(RibbonTabItem selectedTab)
		{
			if (this.MainWindowRibbon.IsMinimized)
			{
				this.MainWindowRibbon.IsMinimized = false;
				this.MainWindowRibbon.SelectedTabItem = selectedTab;
			}
			else
			{
				this.MainWindowRibbon.SelectedTabItem = selectedTab;
			}
		}

		public void ExpandRibbonTab()
		{
			this.MainWindowRibbon.IsMinimized = false;
		}

		/// <summary>
		/// Inserts the component's tabs at positions 0 to n-1 in their given order, so they sit
		/// before the window's own tabs, such as Help.
		/// </summary>
		private void setupRibbonItemsForLoadedAppComponent()
		{
			var tabItems = this._loadedAppComponent?.RibbonTabResources?.GetRibbonTabs();
			if (tabItems != null && tabItems.Length > 0)
			{
				for (int i = 0; i < tabItems.Length; i++)
				{
					var tabItem = tabItems[i];
					this.MainWindowRibbon.Tabs.Insert(i, tabItem);
				}
			}
		}

		/// <summary>
		/// Remove matches by instance, so a tab is removed only if GetRibbonTabs returns the same
		/// objects that were inserted. The ribbon is always minimized afterwards.
		/// </summary>
		private void clearAddedRibbonItems()
		{
			var tabItems = this._loadedAppComponent?.RibbonTabResources?.GetRibbonTabs();
			if (tabItems != null)
			{
				for (int i = 0; i < tabItems.Length; i++)
				{
					var tabItem = tabItems[i];
					this.MainWindowRibbon.Tabs.Remove(tabItem);
				}
			}

			this.MainWindowRibbon.IsMinimized = true;
		}

		/// <summary>
		/// Save, Save As and Close appear only for an app component; the dashboard hides them and
		/// selects the Help tab.
		/// </summary>
		private void setVisibilityOfMenusBasedOnStatus(bool isAppComponent)
		{
			if (isAppComponent)
			{
				this.menuSave.Visibility = Visibility.Visible;
				this.menuSaveAs.Visibility = Visibility.Visible;
				this.menuClose.Visibility = Visibility.Visible;
			}
			else
			{
				//Default Tab is Help
				this.MainWindowRibbon.SelectedTabItem = this.ribbonTabHelp;

				this.menuClose.Visibility = Visibility.Collapsed;
				this.menuSave.Visibility = Visibility.Collapsed;
				this.menuSaveAs.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Called for free products and after a valid license is found. The deactivate item appears
		/// only for paid products. The licensing header collapses when none of its items is
		/// visible, and the Cast requires every item to be a ContentControl. Advertisements are
		/// cleared only for paid products outside dashboard mode, so free apps keep them.
		/// </summary>
		public void ExecuteLogicForNonPurchaseRequiredApp()
		{
			this.menuPurchase.Visibility = Visibility.Collapsed;
			this.menuRegister.Visibility = Visibility.Collapsed;
			if (!_productInfo.IsFree)
			{
				this.menuDeActivate.Visibility = Visibility.Visible;
			}

			//Update the Visibility of the Header if we are in Free mode.
			bool anyMenuVisible =
				this.menuHeaderLicensing.Items.Cast<ContentControl>().Any(aMenuItem =>
					aMenuItem.Visibility == Visibility.Visible);
			this.menuHeaderLicensing.Visibility = anyMenuVisible ? Visibility.Visible : Visibility.Collapsed;

			if (this._loadedDashboardController == null)
			{
				if (!_productInfo.IsFree)
				{
					clearAdvertisementButton();
				}
			}
		}

		/// <summary>
		/// Reverses the licensed state: purchase and register are shown, deactivate is hidden, and
		/// the advertisement button is set up unless a dashboard is present.
		/// </summary>
		public void ExecuteLogicForPurchaseRequiredApp()
		{
			this.menuPurchase.Visibility = Visibility.Visible;
			this.menuRegister.Visibility = Visibility.Visible;
			this.menuDeActivate.Visibility = Visibility.Collapsed;

			//Update the Visibility of the Header if we are in Free mode.
			bool anyMenuVisible =
				this.menuHeaderLicensing.Items.Cast<ContentControl>().Any(aMenuItem =>
					aMenuItem.Visibility == Visibility.Visible);
			this.menuHeaderLicensing.Visibility = anyMenuVisible ? Visibility.Visible : Visibility.Collapsed;

			if (this._loadedDashboardController == null)
			{
				this.setAdvertisementButton();
			}
		}

		/// <summary>
		/// Ctrl+F1 toggles the ribbon; only the left Ctrl key is checked, and the base handler runs
		/// first.
		/// </summary>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			// Show / Hide Ribbon Bar
			if (e.Key == Key.F1 && Keyboard.IsKeyDown(Key.LeftCtrl))
				this.MainWindowRibbon.IsMinimized = !this.MainWindowRibbon.IsMinimized;
		}

		private void MainWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			GrdMain.Focus();
		}

		/// <summary>
		/// In dashboard mode the button becomes a Home button. Otherwise the license is checked
		/// synchronously here, and free products always count as unlicensed, so they get
		/// advertisements.
		/// </summary>
		private void prepareRibbonTabPanelItemForLoadedAppComponent()
		{
			if (this._loadedDashboardController != null)
			{
				this.setHomeButtonForDashboardNavigation();
			}
			else
			{
				//We show the Advertisement in the Right Corner of the Ribbon Panel for free apps or when no valid License Key is installed.
				bool hasValidLicenseKey = !_productInfo.IsFree && LicensingService.IsValidLicenseKeyInstalled(_productInfo.LicenseParameters, ProductService.GetLicenseKeyFilePath(_productInfo.ProductKey));
				if (!hasValidLicenseKey)
				{
					this.setAdvertisementButton();
				}
				else
				{
					clearAdvertisementButton();
				}
			}
		}

		/// <summary>
		/// Both click handlers are removed before one is added, so repeated calls or a switch from
		/// Home mode never attach the same handler twice. With several keys the advertisement
		/// rotates on each activation; with exactly one it is shown once, right away.
		/// </summary>
		private void setAdvertisementButton()
		{
			if (this._loadedAppComponent.AdvertisingProductKeys != null
					&& this._loadedAppComponent.AdvertisingProductKeys.Length > 0)
			{
				this._showingAdvertisements = true;
				this.advertisementButton.Click -= HomeButton_Click;
				this.advertisementButton.Click -= advertisingProductBtn_Click;

				this.advertisementButton.Click += advertisingProductBtn_Click;

				//If there are more than one product then we show the next product
				//		each time the window is activated.
				if (this._loadedAppComponent.AdvertisingProductKeys.Length > 1)
				{
					this.Activated -= ApplicationBaseWindow_Activated;
					this.Activated += ApplicationBaseWindow_Activated;
				}
				else
				{
					this.showNextAdvertisement();
				}
			}
		}

		private void ApplicationBaseWindow_Activated(object sender, EventArgs e)
		{
			// Example with keys [A, B]: the first activation hides the button, the second shows A,
			// the third B and the fourth A again.
			if (!this._isActivatedAfterSplash)
			{
				this.advertisementButton.Visibility = Visibility.Collapsed;
				this._isActivatedAfterSplash = true;
			}
			else
			{
				this.advertisementButton.Visibility = Visibility.Visible;
				this.showNextAdvertisement();
			}
		}

		/// <summary>
		/// Wraps the index: with the last index at 1 and two keys, next becomes 2, which is greater
		/// than 1, so it resets to 0. Single throws unless the resource table has exactly one entry
		/// for the key.
		/// </summary>
		private void showNextAdvertisement()
		{
			if (this._showingAdvertisements)
			{
				int nextAdvertisementProductKeyIndex = this._lastAdvertisementProductKeyIndex + 1;
				if (nextAdvertisementProductKeyIndex > this._loadedAppComponent.AdvertisingProductKeys.Length - 1)
				{
					nextAdvertisementProductKeyIndex = 0;
				}
				this._lastAdvertisementProductKeyIndex = nextAdvertisementProductKeyIndex;

				ProductResourceInfo info = BusinessResourceFactory.ProductResourcesTable
					.Single(x => x.ProductKey == this._loadedAppComponent.AdvertisingProductKeys[nextAdvertisementProductKeyIndex]);

				BitmapImage bi3 = new BitmapImage();
				bi3.BeginInit();
				bi3.UriSource = new Uri(info.AdvertisementButtonImageUri);
				bi3.EndInit();

				this.advertisementButton.Icon = bi3;
				this.advertisementButton.Header = info.ProductName;
				this.advertisementButton.ToolTip = info.AdvertisementTooltip;
				// The product page URL is stored in Tag for advertisingProductBtn_Click to read.
				this.advertisementButton.Tag = info.ProductPageUrl;
			}
		}

		/// <summary>
		/// Reuses the advertisement button as a Home button, with its icon taken from the window
		/// resource iconHome, and swaps its click handler.
		/// </summary>
		private void setHomeButtonForDashboardNavigation()
		{
			this.advertisementButton.Header = string.Empty;
			this.advertisementButton.Icon = (ImageSource)this.Resources["iconHome"];
			this.advertisementButton.ToolTip = "Back to Dashboard";

			this.advertisementButton.Click -= HomeButton_Click;
			this.advertisementButton.Click -= advertisingProductBtn_Click;
			this.advertisementButton.Click += HomeButton_Click;
		}

		/// <summary>
		/// Detaches the click handlers and the activation rotation, but leaves the button's icon,
		/// text and visibility unchanged.
		/// </summary>
		private void clearAdvertisementButton()
		{
			this.advertisementButton.Click -= HomeButton_Click;
			this.advertisementButton.Click -= advertisingProductBtn_Click;
			this.Activated -= ApplicationBaseWindow_Activated;
		}

		/// <summary>
		/// Static, because it reads everything from the sender; a null or empty Tag does nothing.
		/// </summary>
		private static void advertisingProductBtn_Click(object sender, RoutedEventArgs e)
		{
			string url = (string)((Fluent.Button)sender).Tag;
			if (!string.IsNullOrEmpty(url))
			{
				Helpers.OpenWebPage(url);
			}
		}

		private async void HomeButton_Click(object sender, RoutedEventArgs e)
		{
			await this.NavigateToHome();
		}

		/// <summary>
		/// Reads _projectViewModel without a null check, so it expects an app component to be
		/// loaded. An empty project that was not loaded from a file switches at once. On Save the
		/// title is not reset here; if SaveActionExecuted runs afterwards, its no-component branch
		/// resets it after one second.
		/// </summary>
		public async Task NavigateToHome()
		{
			if (_projectViewModel.IsProjectEmpty && !_projectViewModel.IsThisProjectLoadedFromAFile)
			{
				loadDashboardComponentInTheWindow();
				this.SetWindowTitle(this.BaseWindowTitle);
			}
			else
			{
				CustomMessageBoxResult result =
					CustomMessageBox.QuestionWithCustomAnswer("Do you want to Save your Project before navigating to the Dashboard ?", _productInfo.ProductName,
																"Save", "Don't Save");

				switch (result)
				{
					case CustomMessageBoxResult.Cancel:
						//Do nothing.
						break;

					case CustomMessageBoxResult.True:
						await this.saveProject();
						loadDashboardComponentInTheWindow();
						break;

					case CustomMessageBoxResult.False:
						loadDashboardComponentInTheWindow();
						this.SetWindowTitle(this.BaseWindowTitle);
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// The tabs are cleared while _loadedAppComponent is still set, because
		/// clearAddedRibbonItems reads the tabs from it; only then is the component reference
		/// dropped.
		/// </summary>
		private void loadDashboardComponentInTheWindow()
		{
			this.clearAddedRibbonItems();
			using (new WaitCursor())
			{
				this.contentPlaceHolder.Content = _dashboardFactory.CreateDashboardComponent(_loadedDashboardController);
			}
			performOperationAfterDashboardIsLoaded();
			this.MainWindowRibbon.IsMinimized = true;
			this._loadedAppComponent = null;
			QuadeTiaApplication.Current.LoadedAppComponentName = null;
		}

		/// <summary>
		/// Runs only with a component loaded: Save, Save As and Close are enabled only for a
		/// non-empty project, and Save As is shown only for a project loaded from a file.
		/// </summary>
		private void ApplicationMenu_DropDownOpened(object sender, EventArgs e)
		{
			if (this.ApplicationMenu.IsDropDownOpen && this._loadedAppComponent != null)
			{
				bool isProjectEmpty = this._projectViewModel.IsProjectEmpty;
				this.menuSave.IsEnabled = !isProjectEmpty;
				this.menuSaveAs.IsEnabled = !isProjectEmpty;
				this.menuClose.IsEnabled = !isProjectEmpty;

				this.menuSaveAs.Visibility = this._projectViewModel.IsThisProjectLoadedFromAFile ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		private void btnNew_Click(object sender, RoutedEventArgs e)
		{
			FileMenuService.NewProject();
		}

		/// <summary>
		/// In dashboard mode, closing means returning to the dashboard; a standalone component
		/// closes its own project and the title is reset.
		/// </summary>
		private async void menuClose_Click(object sender, RoutedEventArgs e)
		{
			if (_loadedDashboardController != null)
			{
				await this.NavigateToHome();
			}
			else if (_loadedAppComponent != null)
			{
				_loadedAppComponent.CloseProject();
				this.SetWindowTitle(this.BaseWindowTitle);
			}
			else
			{
				throw new Exception("Both _dashboardFactory and _loadedAppComponent cannot be null at the same time.");
			}
		}

		private void btnOpen_Click(object sender, RoutedEventArgs e)
		{
			if (_loadedAppComponent != null)
			{
				_loadedAppComponent.OpenProject();
			}
			else if (_loadedDashboardController != null)
			{
				// In dashboard mode _projectViewModel may be null when it is passed on here.
				_loadedDashboardController.OpenProjectFile(this._projectViewModel);
			}
			else
			{
				throw new Exception("Both _dashboardFactory and _loadedAppComponent cannot be null at the same time.");
			}
		}

		private async void btnSave_Click(object sender, RoutedEventArgs e)
		{
			await FileMenuService.SaveProject(this, this._projectViewModel);
		}

		private async void btnSaveAs_Click(object sender, RoutedEventArgs e)
		{
			await FileMenuService.SaveAsProject(this, this._projectViewModel);
		}

		private void btnExit_Click(object sender, RoutedEventArgs e)
		{
			FileMenuService.Exit();
		}

		private void btnTutorial_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.OpenOnlineTutorial(QuadeTiaApplication.Current.ProductInfo.ProductVideoTutorialPageUrl);
		}

		private void btnDocumentation_Click(object sender, RoutedEventArgs e)
		{
			// Uses the component-specific documentation URL when a component is loaded; the
			// dictionary indexer throws if its name has no entry.
			HelpMenuService.OpenOnlineTutorial(QuadeTiaApplication.Current.LoadedAppComponentName != null
												? BusinessResourceFactory.AppComponentDocUrls[QuadeTiaApplication.Current.LoadedAppComponentName]
												: QuadeTiaApplication.Current.ProductInfo.ProductDocumentationPageUrl);
		}

		private void btnSupport_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.OnlineSupport();
		}

		private void btnFeedback_Click(object sender, RoutedEventArgs e)
		{
			//Submit Quick Feedback.
			HelpMenuService.SubmitQuickFeedback();
		}

		private void btnCheckForUpdate_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.CheckForUpdateFromGui();
		}

		private void btnAbout_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.ShowAbout();
		}

		private void btnPurchase_Click(object sender, RoutedEventArgs e)
		{
			Helpers.OpenWebPage(QuadeTiaApplication.Current.ProductInfo.ProductPurchaseUrl);
		}

		private void btnRegister_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.RegisterWithLicenseKey(this, "Please provide a license key to Register.");
		}

		private void menuDeActivate_Click(object sender, RoutedEventArgs e)
		{
			HelpMenuService.DeActivateLicense(this);
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// The component and its name are always recorded. Before the window is loaded, the Loaded
		/// handler shows the component and the projectFileToLoad argument is not stored, so the
		/// constructor's path is used instead.
		/// </summary>
		public void SetAppComponent(IAppComponent component, string projectFileToLoad)
		{
			this._loadedAppComponent = component;
			QuadeTiaApplication.Current.LoadedAppComponentName = component.AppComponentName;

			if (this.IsLoaded)
			{
				using (new WaitCursor())
				{
					this.contentPlaceHolder.Content = component;
				}
				this._projectFileToLoad = projectFileToLoad;

				performOperationAfterAppComponentIsLoaded();
			}
		}

		/// <summary>
		/// Only creates and initializes the controller; the dashboard view is placed at Loaded or
		/// by loadDashboardComponentInTheWindow.
		/// </summary>
		public void SetDashboardComponent(IDashboardFactory dashboardFactory)
		{
			this._dashboardFactory = dashboardFactory;
			this._loadedDashboardController = dashboardFactory.CreateDashboardController();
			this._loadedDashboardController.Initialize(this);
		}

		private async Task saveProject()
		{
			await FileMenuService.SaveProject(this, this._projectViewModel);
		}

		/// <summary>
		/// With a pending close it shuts down with exit code 0. In dashboard mode it waits one
		/// second, then resets the title on the UI context, because ConfigureAwait(true) resumes
		/// there.
		/// </summary>
		public async void SaveActionExecuted()
		{
			if (this._windowClosePending)
			{
				Application.Current.Shutdown(0);
			}
			else if (this._loadedAppComponent == null)
			{
				await Task.Delay(1000).ConfigureAwait(true);
				this.SetWindowTitle(this.BaseWindowTitle);
			}
		}

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// True whenever a dashboard controller exists, even while an app component is displayed.
		/// </summary>
		public bool IsDashboardWindow { get { return this._loadedDashboardController != null; } }

		/// <summary>
		/// A fixed prefix followed by the product name.
		/// </summary>
		public string BaseWindowTitle { get { return $@"QuadeTia {this._productInfo.ProductName}"; } }

		#endregion Public Properties

		#region IApplicationBaseWindow Implementation

		/// <summary>
		/// Flags the project as busy when one exists and shows the overlay grid; HideBusyIndicator
		/// reverses both.
		/// </summary>
		public void ShowBusyIndicator()
		{
			if (_projectViewModel != null)
			{
				_projectViewModel.IsBusyInProcessing = true;
			}

			this.overLayGrid.Visibility = Visibility.Visible;
		}

		public void HideBusyIndicator()
		{
			if (_projectViewModel != null)
			{
				_projectViewModel.IsBusyInProcessing = false;
			}

			this.overLayGrid.Visibility = Visibility.Collapsed;
		}

		public void SetWindowTitle(string title)
		{
			this.Title = title;
		}

		public void PrepareViewAfterLoadingFile()
		{
			this._loadedAppComponent?.PrepareViewAfterLoadingAFile();
		}

		public void ShowWindow()
		{
			this.Show();
		}

		#endregion IApplicationBaseWindow Implementation

		/// <summary>
		/// Opens the number converter without blocking; setting Owner keeps it above this window
		/// and closes it together with this window.
		/// </summary>
		private void btnNumberConverter_Click(object sender, RoutedEventArgs e)
		{
			var numberConverter = new ApplicationBase.Tools.NumberConverter();
			numberConverter.DataContext = new NumberConverterViewModel();
			numberConverter.Owner = this;
			numberConverter.Show();
		}
	}
}
