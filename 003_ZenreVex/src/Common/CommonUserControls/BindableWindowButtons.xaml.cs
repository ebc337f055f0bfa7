using System.Windows.Controls;

namespace ZenreVex.Common
{
    public partial class BindableWindowButtons : UserControl
    {
    }
}
