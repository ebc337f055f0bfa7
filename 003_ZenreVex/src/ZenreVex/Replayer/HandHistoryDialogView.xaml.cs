using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Replayer
{
	public partial class HandHistoryDialogView : UserControl
	{
	}
}
