/*
 * Reads the pointer position relative to the application's main window and converts it to screen
 * coordinates.
 */
using System.Windows;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class MouseHelper
	{
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Point GetMousePositionOnScreen()
		{
			Point mousePosition = Mouse.GetPosition(Application.Current.MainWindow);
			return Application.Current.MainWindow.PointToScreen(mousePosition);
		}
	}
}
