using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class HudEditorViewModel
    {
        public HudEditorViewModel(HudProfile hudProfile) : base(hudProfile)
        {
        }
    }
}
