using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageView
	{
		/// <summary>The stat page learns the centre of its visible area, where the items added "in centre" go.</summary>
		private void StatPageScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			SetVisibleAreaCenter(DataContext);
		}

		/// <summary>The tabs share this view (TabControl's content template): a page shown in it learns the centre at once.</summary>
		private void StatPageView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			SetVisibleAreaCenter(e.NewValue);
		}

		private void SetVisibleAreaCenter(object dataContext)
		{
			if (dataContext is StatPageViewModel statPage)
				statPage.VisibleAreaCenter = new Point(StatPageScrollViewer.HorizontalOffset + StatPageScrollViewer.ViewportWidth / 2,
					StatPageScrollViewer.VerticalOffset + StatPageScrollViewer.ViewportHeight / 2);
		}

		/// <summary>A double click edits the page's focused cell: its filter, badge or stat in their editor, its text in place.</summary>
		private void StatPageScrollViewer_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DataContext.Cast<IDoubleClickObserver>().OnDoubleClick();
		}
	}
}
