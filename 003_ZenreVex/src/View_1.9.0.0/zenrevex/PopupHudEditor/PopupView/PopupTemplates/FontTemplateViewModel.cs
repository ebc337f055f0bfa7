using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class FontTemplateViewModel : TemplateViewModel<FontOptions, FontOptionsViewModel>
    {
    }
}
