using System.Windows;

namespace Common
{
    /// <summary>
    /// Shows the program's message boxes; registered in Workflow by ZenreVexModule.
    /// </summary>
    public interface IMessageDialogService
    {
        void ShowOkDialog(string message);

        MessageBoxResult ShowYesNoCancelDialog(string message, bool withCancel = true);
    }
}
