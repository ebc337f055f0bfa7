using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class CellBackgroundTemplateViewModel : TemplateViewModel<CellBackground, CellBackgroundViewModel>
    {
    }
}
