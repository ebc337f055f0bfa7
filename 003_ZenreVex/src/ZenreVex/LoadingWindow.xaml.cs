using System.Windows;
using ObteTia;

namespace ZenreVex
{
	/// <summary>
	/// Shows the loading status while the program loads (LoadingWindow.Load.cs: Loader.LoadAsync, then the main window
	/// and what runs once the program is loaded).
	/// </summary>
	public partial class LoadingWindow : MaterialWindow, ILoadStatusObserver
	{
		public LoadingWindow()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			Load();
		}

		partial void Load();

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
