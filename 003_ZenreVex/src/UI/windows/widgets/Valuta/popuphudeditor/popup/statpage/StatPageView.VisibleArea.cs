using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageView
	{
		/// <summary>The stat page learns the centre of its visible area, where the items added "in centre" go.</summary>
		private void StatPageScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (DataContext is StatPageViewModel statPage)
				statPage.VisibleAreaCenter = new Point(e.HorizontalOffset + e.ViewportWidth / 2, e.VerticalOffset + e.ViewportHeight / 2);
		}
	}
}
