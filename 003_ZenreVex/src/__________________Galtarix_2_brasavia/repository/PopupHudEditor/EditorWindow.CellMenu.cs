using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorWindow
	{
		/// <summary>
		/// A cell's menu acts on that cell: opening it focuses the cell, as the table's commands on its focused cell
		/// (add or delete a row or column, paste, copy style, postflop diagram) read it.
		/// </summary>
		private void CellContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			sender.Cast<FrameworkElement>().DataContext.Cast<StatsTableCellViewModel>().IsFocused = true;
		}
	}
}
