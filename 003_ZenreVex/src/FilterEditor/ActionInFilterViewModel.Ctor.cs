using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class ActionInFilterViewModel
    {
        public ActionInFilterViewModel(ActionInFilter model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
