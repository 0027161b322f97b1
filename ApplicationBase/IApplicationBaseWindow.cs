/*
 * Operations the hosting window offers a component: busy indicator, window title, ribbon tab
 * expansion, selection and collapse, home navigation, save notification, and hosting either a
 * dashboard built by a factory or an app component, with separate paths for apps that require
 * purchase and apps that do not.
 */
using System.Threading.Tasks;
using Fluent;

namespace ApplicationBase
{
    public interface IApplicationBaseWindow
    {
        bool IsDashboardWindow { get; }
        string BaseWindowTitle { get; }

        void ShowBusyIndicator();
        void HideBusyIndicator();

        void SetWindowTitle(string title);
        void PrepareViewAfterLoadingFile();
        void ShowWindow();
        void SetDashboardComponent(IDashboardFactory dashboardFactory);
        void SetAppComponent(IAppComponent component, string projectFileToLoad);
        void SaveActionExecuted();

        void ExpandAndSelectRibbonTab(RibbonTabItem selectedTab);
        void ExpandRibbonTab();

        Task NavigateToHome();
        void ExecuteLogicForNonPurchaseRequiredApp();
        void ExecuteLogicForPurchaseRequiredApp();
        void CollapseRibbonTabIfNoAppSpecificTabVisible();
    }
}
