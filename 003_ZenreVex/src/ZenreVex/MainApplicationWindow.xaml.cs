using System.ComponentModel;
using System.Windows;
using ObteTia;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Import;

namespace ZenreVex
{
	/// <summary>
	/// The program's main window, opened by the loading window once the program is loaded: the navigation menu,
	/// import, players list, subscription, registration, version, played-hands indicator and theme switcher.
	/// Closing it asks, then ends the program by ApplicationHelper.ShutDown.
	/// </summary>
	public partial class MainApplicationWindow : MaterialWindow
	{
		public MainApplicationWindow()
		{
			InitializeComponent();

			NavigationMenuContent = new NavigationMenuView { DataContext = new NavigationMenuViewModel(Title) };
			ImportHost.Content = new ImportView { DataContext = new ImportViewModel() };
			PlayersListHost.Content = new PlayersListView { DataContext = new PlayersListViewModel() };
			PlayedHandsIndicatorHost.Content = new PlayedHandsIndicatorView { DataContext = new PlayedHandsIndicatorViewModel() };
			ThemeSwitcherHost.Content = new ThemeSwitcherView { DataContext = new ThemeSwitcherViewModel() };
			SubscriptionHost.Content = new SubscriptionViewModel();
			RegistrationHost.Content = new RegistrationDialogView { DataContext = new RegistrationDialogViewModel() };
			VersionHost.Content = new VersionDialogView { DataContext = new VersionDialogViewModel() };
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
