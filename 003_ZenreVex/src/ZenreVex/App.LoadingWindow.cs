namespace ZenreVex
{
	public partial class App
	{
		partial void ShowLoadingWindow()
		{
			new LoadingWindow().Show();
		}
	}
}
