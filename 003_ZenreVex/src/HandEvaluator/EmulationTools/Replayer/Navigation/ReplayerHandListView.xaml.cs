/*
 * Code-behind for a hand list view; each time the selection changes, it scrolls the newly selected
 * item toward the centre of the visible list.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common.Extensions;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Interaction logic for ReplayerHandListView.xaml
    /// </summary>
    public partial class ReplayerHandListView : UserControl
    {
        public ReplayerHandListView()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because the ListView field is only assigned
            // once the XAML has loaded.
            ListView.SelectionChanged += ListView_SelectionChanged;
        }

        private void ListView_SelectionChanged(object sender, RoutedEventArgs e)
        {
            ListView.ScrollToCenterOfView(ListView.SelectedItem);
        }
    }
}
