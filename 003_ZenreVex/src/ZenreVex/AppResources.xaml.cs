using System.Windows;

namespace ZenreVex
{
	/// <summary>
	/// The application's resources (AppResources.xaml): ObteTia's theme and the styles, brushes and templates the
	/// code looks up by key.
	/// </summary>
	public partial class AppResources : ResourceDictionary
	{
		public AppResources()
		{
			InitializeComponent();
		}
	}
}
