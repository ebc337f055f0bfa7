using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class StatPageItem
    {
        public StatPageItem()
        {
            Border = new BorderOptions();
        }

        public StatPageItem(ProtoObject content)
        {
            Content = content;
        }
    }
}
