using System.Windows.Controls;

namespace ZenreVex.Hud
{
    public partial class HudMenuView : UserControl
    {
        public HudMenuView()
        {
            InitializeComponent();
        }
    }
}
