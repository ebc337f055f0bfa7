using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for PositionsDialogView.xaml
	/// </summary>
	public partial class PositionsDialogView : UserControl
	{
		public PositionsDialogView()
		{
			InitializeComponent();
		}
	}
}
