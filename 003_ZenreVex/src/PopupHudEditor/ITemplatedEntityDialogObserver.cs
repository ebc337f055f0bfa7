using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Receives the entity or the template chosen in a templatable entity dialog.
    /// </summary>
    public interface ITemplatedEntityDialogObserver<T>
    {
        void OnApplyCustomEntityExecute(T customEntity);

        void OnApplyTemplateExecute(Template<T> template);
    }
}
