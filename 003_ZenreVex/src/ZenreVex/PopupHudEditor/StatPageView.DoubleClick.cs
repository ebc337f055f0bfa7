using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageView
	{
		/// <summary>A double click edits the page's focused cell: its filter, badge or stat in their editor, its text in place.</summary>
		private void StatPageScrollViewer_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DataContext.Cast<IDoubleClickObserver>().OnDoubleClick();
		}
	}
}
