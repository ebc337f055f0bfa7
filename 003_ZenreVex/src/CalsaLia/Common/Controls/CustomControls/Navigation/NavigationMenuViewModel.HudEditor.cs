namespace ZenreVex.Common
{
    using System.Linq;
    using global::Common;
    using ZenreVex.Model;
    using ZenreVex.PopupHudEditor;

    public partial class NavigationMenuViewModel
    {
        partial void OpenHudEditor()
        {
            // the profile the editor had selected last (it saves it); the first one when it is gone
            var profile = Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault(x => x.Id == ConfigPopupHudEditor.I.LastSelectedHudProfileId);
            new EditorWindow { DataContext = new HudEditorViewModel(profile) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }
    }
}
