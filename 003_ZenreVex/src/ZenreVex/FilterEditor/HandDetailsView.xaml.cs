using System.Windows.Controls;
using Common;
using ObteTia.Controls;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    ///     Interaction logic for HandDetailsView.xaml
    /// </summary>
    public partial class HandDetailsView : UserControl
    {
    }
}
