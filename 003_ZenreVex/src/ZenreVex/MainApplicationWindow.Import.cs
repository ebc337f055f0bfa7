using ZenreVex.Import;

namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowImport()
		{
			ImportHost.Content = new ImportView { DataContext = new ImportViewModel() };
		}
	}
}
