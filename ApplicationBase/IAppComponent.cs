/*
 * Contract a pluggable component fulfils for the base window: Initialize hands it the window, it
 * exposes its project model, Fluent ribbon tabs and advertising product keys, and it handles
 * project open, load, close and view-refresh callbacks.
 */
using Fluent;
using System.Threading.Tasks;

namespace ApplicationBase
{
    public interface IAppComponent
    {
        void Initialize(IApplicationBaseWindow baseWindow);

        string AppComponentName { get; }


        IProjectModel ProjectViewModel { get; }

        IAppSpecificRibbonTabResources RibbonTabResources { get; }

        string[] AdvertisingProductKeys { get; }

        Task LoadProjectFromFilePath(string jsonPath);
        Task OpenProject();
        void CloseProject();
        void PrepareViewAfterLoadingTheMainComponent();

        void PrepareViewAfterLoadingAFile();

        void BaseWindowLocationChanged();
    }
}
