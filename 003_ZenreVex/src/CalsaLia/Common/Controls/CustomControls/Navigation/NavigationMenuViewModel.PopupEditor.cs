namespace ZenreVex.Common
{
    using global::Common;
    using ZenreVex.PopupHudEditor;

    public partial class NavigationMenuViewModel
    {
        partial void OpenPopupEditor()
        {
            new EditorWindow { DataContext = new PopupEditorViewModel(null) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }
    }
}
