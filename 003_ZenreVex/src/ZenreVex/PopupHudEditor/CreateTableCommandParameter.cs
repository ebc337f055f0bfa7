/*
 * Carries a point and a table size together as one command parameter.
 */
using System.Windows;

using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class CreateTableCommandParameter
    {
        public Point Point;
        public TableSize TableSize;
    }
}
