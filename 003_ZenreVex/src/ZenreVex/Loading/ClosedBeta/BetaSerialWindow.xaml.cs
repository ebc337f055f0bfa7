/*
 * Window code-behind that only loads its XAML components on construction.
 */
using ObteTia;

namespace ZenreVex
{
    public partial class BetaSerialWindow : MaterialWindow
    {
        public BetaSerialWindow()
        {
            this.InitializeComponent();
        }
    }
}
