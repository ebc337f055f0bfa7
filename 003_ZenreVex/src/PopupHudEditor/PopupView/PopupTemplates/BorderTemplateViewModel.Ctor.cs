using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class BorderTemplateViewModel
    {
        public BorderTemplateViewModel(Template<BorderOptions> model)
            : base(model, x => new BorderOptionsViewModel(x))
        {
        }
    }
}
