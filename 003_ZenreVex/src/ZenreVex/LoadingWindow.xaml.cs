using System.Threading.Tasks;
using System.Windows;
using Common;
using ObteTia;
using ZenreVex.Common;
using ZenreVex.Import;

namespace ZenreVex
{
	/// <summary>
	/// Shows the loading status while Loader.LoadAsync connects the database and the server and initializes the
	/// modules; then opens the main window and starts what runs once the program is loaded.
	/// </summary>
	public partial class LoadingWindow : MaterialWindow, ILoadStatusObserver
	{
		public LoadingWindow()
		{
			InitializeComponent();
		}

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
