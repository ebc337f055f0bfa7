using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for PositionsDialogViewMini.xaml
	/// </summary>
	public partial class PositionsDialogViewMini : UserControl
	{
		public PositionsDialogViewMini()
		{
			InitializeComponent();
		}
	}
}
