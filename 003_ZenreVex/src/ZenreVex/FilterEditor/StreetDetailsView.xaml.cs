using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
    public partial class StreetDetailsView : UserControl
    {

    }
}
