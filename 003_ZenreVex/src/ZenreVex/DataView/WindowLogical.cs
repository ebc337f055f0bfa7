/*
 * Provides a new, empty WPF Window as the root view for this logical element.
 */
namespace ZenreVex.DataView
{
	using ZenreVex.Model;
	using System.Windows;

	public class WindowLogical: FrameworkElementLogical
	{
		public double Left;
		public double Right;
		public bool IsTranparent;

		public override FrameworkElement GetRootView()
		{
			return new Window();
		}
	}
}
