using ZenreVex.Database;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowPlayersList()
		{
			PlayersListHost.Content = new PlayersListView { DataContext = new PlayersListViewModel() };
		}
	}
}
