using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for EditorPropertiesView.xaml
	/// </summary>
	public partial class EditorPropertiesView : UserControl
	{
		public EditorPropertiesView()
		{
			InitializeComponent();
		}
	}
}
