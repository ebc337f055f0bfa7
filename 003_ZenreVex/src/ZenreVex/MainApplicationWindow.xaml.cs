using ObteTia;

namespace ZenreVex
{
	/// <summary>
	/// The program's main window, opened by the loading window once the program is loaded: the navigation menu,
	/// import, players list, subscription, registration, version, played-hands indicator and theme switcher.
	/// Each view is placed by its own part of the class (MainApplicationWindow.*.cs).
	/// </summary>
	public partial class MainApplicationWindow : MaterialWindow
	{
		public MainApplicationWindow()
		{
			InitializeComponent();

			ShowNavigationMenu();
			ShowImport();
			ShowPlayersList();
			ShowPlayedHandsIndicator();
			ShowThemeSwitcher();
			ShowSubscription();
			ShowRegistration();
			ShowVersion();
			JoinClosing();
		}

		partial void ShowNavigationMenu();

		partial void ShowImport();

		partial void ShowPlayersList();

		partial void ShowPlayedHandsIndicator();

		partial void ShowThemeSwitcher();

		partial void ShowSubscription();

		partial void ShowRegistration();

		partial void ShowVersion();

		partial void JoinClosing();
	}
}
