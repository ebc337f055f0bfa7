using System.Windows.Controls;

namespace ZenreVex.Replayer
{
	public partial class ReplayerNavigationView : UserControl
	{
	}
}
