using System.Windows.Controls;

namespace ZenreVex.License.Controls
{
    /// <summary>
    /// Interaction logic for PurchasedPackagesView.xaml
    /// </summary>
    public partial class PurchasedPackagesView : UserControl
    {
    }
}
