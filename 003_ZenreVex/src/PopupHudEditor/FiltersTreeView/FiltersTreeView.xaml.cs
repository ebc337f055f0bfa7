using ZenreVex.Properties;
using System.Windows.Controls;


namespace ZenreVex.PopupHudEditor 
{

    public partial class FiltersTreeView : UserControl 
    {
    }
}
