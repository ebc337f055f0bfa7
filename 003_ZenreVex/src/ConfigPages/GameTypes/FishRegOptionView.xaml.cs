/*
 * Code-behind for the FishRegOption view; it only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for FishRegOptionView.xaml
    /// </summary>
    public partial class FishRegOptionView : UserControl
    {
        public FishRegOptionView()
        {
            this.InitializeComponent();
        }
    }
}
