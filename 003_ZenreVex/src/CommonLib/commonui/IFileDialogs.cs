namespace Common
{
    /// <summary>
    /// The open/save/folder dialogs the program shows; registered in Workflow by ZenreVexModule.
    /// Each returns null when the user cancels.
    /// </summary>
    public interface IFileDialogs
    {
        string ChooseDirectory();

        string[] ChooseFiles(bool multiselect, string filter = null);

        string ChooseFileToSave(string initialPath, string defaultExt);
    }
}
