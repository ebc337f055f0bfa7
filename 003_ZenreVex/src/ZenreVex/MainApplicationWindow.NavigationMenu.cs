using ZenreVex.Common;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowNavigationMenu()
		{
			NavigationMenuContent = new NavigationMenuView { DataContext = new NavigationMenuViewModel() };
		}
	}
}
