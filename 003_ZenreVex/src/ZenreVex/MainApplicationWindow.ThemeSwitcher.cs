using ZenreVex.Common;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowThemeSwitcher()
		{
			ThemeSwitcherHost.Content = new ThemeSwitcherView { DataContext = new ThemeSwitcherViewModel() };
		}
	}
}
