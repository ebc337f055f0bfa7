using System.Threading.Tasks;
using System.Windows;
using Common;
using ObteTia;
using ZenreVex.Common;
using ZenreVex.Import;

namespace ZenreVex
{
	/// <summary>
	/// Shows the loading status while the program loads.
	/// </summary>
	public partial class LoadingWindow : MaterialWindow, ILoadStatusObserver
	{
		public LoadingWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs Loader.LoadAsync; once loaded, opens the main window as the application's main window, tells the
		/// program it is loaded and starts the auto import (off the UI thread, as AutoImportWorker requires).
		/// </summary>
		private async void OnLoaded(object sender, RoutedEventArgs e)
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

		public void OnStatusChanged(string newStatus)
		{
			Dispatcher.Invoke(() => StatusText.Text = newStatus);
		}

		public void OnStartupDialogOpened()
		{
			Dispatcher.Invoke(() => Hide());
		}

		public void OnStartupDialogClosed(bool success)
		{
			Dispatcher.Invoke(() => Show());
		}

		public void OnConnectionLost()
		{
			OnStatusChanged("Connecting to server...");
		}

		public void OnReconnected()
		{
			OnStatusChanged("Connected to server");
		}
	}
}
