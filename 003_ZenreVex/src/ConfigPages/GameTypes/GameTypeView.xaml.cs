/*
 * Code-behind for the game type view; its constructor does nothing beyond loading the XAML layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for GameTypeView.xaml
    /// </summary>
    public partial class GameTypeView : UserControl
    {
        public GameTypeView()
        {
            this.InitializeComponent();
        }
    }
}
