using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class BadgeViewModel
    {
        public BadgeViewModel(Badge model) : base(model)
        {
        }
    }
}
