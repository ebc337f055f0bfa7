using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class CellBackgroundTemplateViewModel
    {
        public CellBackgroundTemplateViewModel(Template<CellBackground> model)
            : base(model, x => new CellBackgroundViewModel(x))
        {
        }
    }
}
