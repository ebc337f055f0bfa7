using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class FilterGroupViewModel
    {
        public FilterGroupViewModel(FilterGroup model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
