/*
 * Builds a WPF TabItem titled with Header as the root view; AddChild sets its Content, so each
 * added child replaces the previous one.
 */
namespace ZenreVex.DataView
{
	using ZenreVex.Model;
	using System.Windows;

	public class TabItemLogical: FrameworkElementLogical
	{
		public string Header;

		public override FrameworkElement GetRootView()
		{
			return new System.Windows.Controls.TabItem()
			{
				Header = Header
			};
		}
		public override void AddChild(FrameworkElement rootView, FrameworkElement child)
		{
			(rootView as System.Windows.Controls.TabItem).Content = child;
		}
	}
}
