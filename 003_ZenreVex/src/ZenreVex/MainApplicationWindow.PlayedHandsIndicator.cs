using ZenreVex.Import;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowPlayedHandsIndicator()
		{
			PlayedHandsIndicatorHost.Content = new PlayedHandsIndicatorView { DataContext = new PlayedHandsIndicatorViewModel() };
		}
	}
}
