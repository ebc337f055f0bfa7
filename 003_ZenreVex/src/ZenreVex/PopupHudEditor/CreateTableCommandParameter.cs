using System.Windows;

using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class CreateTableCommandParameter
    {
        public Point Point;
        public TableSize TableSize;
    }
}
