using System.Windows.Controls;

namespace ZenreVex.Import
{
	public partial class PlayedHandsIndicatorView : UserControl
	{
		public PlayedHandsIndicatorView()
		{
			InitializeComponent();
		}
	}
}
