using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class BetSizingOptionViewModel
    {
        public BetSizingOptionViewModel(BetSizingOption model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
