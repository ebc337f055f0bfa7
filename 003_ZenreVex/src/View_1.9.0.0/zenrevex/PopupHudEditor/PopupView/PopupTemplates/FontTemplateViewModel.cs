using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class FontTemplateViewModel : TemplateViewModel<FontOptions, FontOptionsViewModel>
    {
    }
}
