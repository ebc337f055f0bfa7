using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for FiltersListView.xaml
	/// </summary>
	public partial class FiltersListView : UserControl
	{
		public FiltersListView()
		{
			InitializeComponent();
		}
	}
}
