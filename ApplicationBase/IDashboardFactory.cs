/*
 * Builds a dashboard controller, then the user control for it; the controller must be created
 * first because the second call takes it.
 */
using System.Windows.Controls;

namespace ApplicationBase
{
    public interface IDashboardFactory
    {
        DashboardControllerBase CreateDashboardController();


        UserControl CreateDashboardComponent(DashboardControllerBase dashboardController);
    }
}
