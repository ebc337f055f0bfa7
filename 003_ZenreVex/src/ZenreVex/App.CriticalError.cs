using System.Windows.Threading;
using ZenreVex.Common;

namespace ZenreVex
{
	public partial class App
	{
		/// <summary>The first unhandled exception on the UI thread: logged, shown in the critical error dialog, then the program ends.</summary>
		private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			e.Handled = true;
			if (ApplicationHelper.IsUnhandledExceptionCatched)
				return;
			ApplicationHelper.IsUnhandledExceptionCatched = true;

			LogSessions.Main.LogException("in App.OnDispatcherUnhandledException", e.Exception);
			new CriticalErrorDialogWindow
			{
				DataContext = new CriticalErrorDialogViewModel { ErrorTitle = e.Exception.Message, StackTrace = e.Exception.ToString() }
			}.ShowDialog();
			ApplicationHelper.ShutDown();
		}
	}
}
