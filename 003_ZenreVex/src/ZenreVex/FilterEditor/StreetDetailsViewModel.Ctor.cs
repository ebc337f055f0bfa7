using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
    public partial class StreetDetailsViewModel
    {
        public StreetDetailsViewModel(StreetDetails model, Streets street, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            Street = street;

            if (setModel)
            {
                UpdateIsDefault();
            }
        }
    }
}
