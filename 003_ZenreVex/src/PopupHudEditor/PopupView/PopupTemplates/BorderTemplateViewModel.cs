using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class BorderTemplateViewModel : TemplateViewModel<BorderOptions, BorderOptionsViewModel>
    {
    }
}
