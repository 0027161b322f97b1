/*
 * Project state a component exposes to the base window: the app assembly's name, path and version,
 * whether and from where it was loaded, file dialog texts and extension, a busy flag, and hooks
 * that fill the model from loaded file text and produce text to save.
 */
namespace ApplicationBase
{
    public interface IProjectModel
    {
        string AppName { get; set; }

        string AppAssemblyFilePath { get; set; }
        string AppAssemblyVersion { get; set; }

        bool IsProjectEmpty { get; }

        string ProblemStatement { get; set; }

        bool IsThisProjectLoadedFromAFile { get; set; }
        string LoadedProjectFilePath { get; set; }


        string ProjectExtension { get; }


        string OpenFileDialogHeader { get; }


        string SaveFileDialogHeader { get; }

        string FileDialogFilter { get; }

        bool IsBusyInProcessing { get; set; }


        /// <summary>
        /// Takes the file's whole content as a string, not a path.
        /// </summary>
        void PerformTaskAfterLoadingFile(string fileContent);

        string GetContentForSave();

        void DisposeInstance();

    }
}
