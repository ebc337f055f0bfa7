using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class CellBackgroundTemplateViewModel : TemplateViewModel<CellBackground, CellBackgroundViewModel>
    {
    }
}
