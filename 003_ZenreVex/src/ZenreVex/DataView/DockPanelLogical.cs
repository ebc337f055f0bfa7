/*
 * Builds a WPF DockPanel as the root view and appends each child to its Children; rootView must be
 * that DockPanel.
 */
namespace ZenreVex.DataView
{
	using ZenreVex.Model;
	using System.Windows;

	public class DockPanelLogical: FrameworkElementLogical
	{
		public override FrameworkElement GetRootView()
		{
			return new System.Windows.Controls.DockPanel();
		}

		public override void AddChild(FrameworkElement rootView, FrameworkElement child)
		{
			(rootView as System.Windows.Controls.DockPanel).Children.Add(child);
		}
	}
}
