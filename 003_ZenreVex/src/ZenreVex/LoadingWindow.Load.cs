using System.Threading.Tasks;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Import;

namespace ZenreVex
{
	public partial class LoadingWindow
	{
		/// <summary>
		/// Runs Loader.LoadAsync; once loaded, opens the main window as the application's main window, tells the
		/// program it is loaded and starts the auto import (off the UI thread, as AutoImportWorker requires).
		/// </summary>
		async partial void Load()
		{
			if (!await Loader.LoadAsync(this))
			{
				ApplicationHelper.ShutDown();
				return;
			}

			var mainWindow = new MainApplicationWindow();
			Application.Current.MainWindow = mainWindow;
			mainWindow.Show();
			Close();

			Workflow.EventAggregator.GetEvent<ApplicationLoaded>().Publish(null);
			await Task.Factory.StartNew(() => Workflow.Get<AutoImportWorker>().Start());
		}
	}
}
