using System.ComponentModel;
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		/// <summary>Closing the main window asks, then ends the program by ApplicationHelper.ShutDown.</summary>
		partial void JoinClosing()
		{
			Closing += OnClosing;
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (ApplicationHelper.IsShuttingDown)
				return;

			e.Cancel = true;

			if (MessageBox.Show(this, Properties.MainWindow.AreYouSureYouWantCloseApp, Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				ApplicationHelper.ShutDown();
		}
	}
}
