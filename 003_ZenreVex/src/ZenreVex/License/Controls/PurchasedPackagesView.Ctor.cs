namespace ZenreVex.License.Controls
{
    public partial class PurchasedPackagesView
    {
        public PurchasedPackagesView()
        {
            InitializeComponent();
        }
    }
}
