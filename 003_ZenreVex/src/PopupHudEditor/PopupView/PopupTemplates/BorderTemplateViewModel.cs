using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class BorderTemplateViewModel : TemplateViewModel<BorderOptions, BorderOptionsViewModel>
    {
    }
}
