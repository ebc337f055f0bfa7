/*
 * WPF code-behind for a user control whose constructor builds its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for GameTypeOptionView.xaml
    /// </summary>
    public partial class GameTypeOptionView : UserControl
    {
        public GameTypeOptionView()
        {
            // Without this call, the controls declared in the XAML are never created.
            this.InitializeComponent();
        }
    }
}
