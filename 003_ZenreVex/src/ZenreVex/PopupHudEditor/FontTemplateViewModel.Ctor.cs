using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class FontTemplateViewModel
    {
        public FontTemplateViewModel(Template<FontOptions> model)
            : base(model, x => new FontOptionsViewModel(x))
        {
        }
    }
}
