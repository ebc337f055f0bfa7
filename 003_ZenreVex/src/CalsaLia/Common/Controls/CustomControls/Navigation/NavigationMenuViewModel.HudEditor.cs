namespace ZenreVex.Common
{
    using global::Common;
    using ZenreVex.PopupHudEditor;

    public partial class NavigationMenuViewModel
    {
        partial void OpenHudEditor()
        {
            new EditorWindow { DataContext = new HudEditorViewModel(null) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }
    }
}
