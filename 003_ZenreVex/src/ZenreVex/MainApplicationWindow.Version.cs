namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowVersion()
		{
			VersionHost.Content = new VersionDialogView { DataContext = new VersionDialogViewModel() };
		}
	}
}
