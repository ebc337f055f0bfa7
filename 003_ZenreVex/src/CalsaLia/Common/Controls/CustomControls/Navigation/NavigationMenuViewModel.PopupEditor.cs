namespace ZenreVex.Common
{
    using System.Linq;
    using global::Common;
    using ZenreVex.Model;
    using ZenreVex.PopupHudEditor;

    public partial class NavigationMenuViewModel
    {
        partial void OpenPopupEditor()
        {
            // the profile the editor had selected last (it saves it); the first one when it is gone
            var profile = Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault(x => x.Id == ConfigPopupHudEditor.I.LastSelectedPopupProfileId);
            new EditorWindow { DataContext = new PopupEditorViewModel(profile) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }
    }
}
