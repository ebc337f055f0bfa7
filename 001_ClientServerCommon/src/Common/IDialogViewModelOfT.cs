using System;

namespace Common
{
    /// <summary>
    /// A dialog's view model: it raises DialogSuccess or DialogCanceled, the dialog service closes the window
    /// and hands back DialogResult on success.
    /// </summary>
    public interface IDialogViewModel<T>
    {
        event Action DialogSuccess;
        event Action DialogCanceled;
        T DialogResult { get; }
    }
}
