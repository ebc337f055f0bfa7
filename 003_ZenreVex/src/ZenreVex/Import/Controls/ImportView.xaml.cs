/*
 * Code-behind for an import control that reacts to clicks on its icon button.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace ZenreVex.Import
{
	public partial class ImportView : UserControl
	{
		#region Methods

		private void IconButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Flipping the current state means each click opens a closed submenu or closes an open
			// one.
			ImportMenuItem.IsSubmenuOpen = !ImportMenuItem.IsSubmenuOpen;
		}

		#endregion
	}
}
