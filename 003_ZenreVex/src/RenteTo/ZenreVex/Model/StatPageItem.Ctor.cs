using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class StatPageItem
    {
        public StatPageItem()
        {
        }

        public StatPageItem(ProtoObject content)
        {
            Content = content;
        }
    }
}
