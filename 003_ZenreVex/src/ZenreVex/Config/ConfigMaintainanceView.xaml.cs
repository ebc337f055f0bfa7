using System.Windows.Controls;

namespace ZenreVex.Config
{
	/// <summary>
	/// Interaction logic for ConfigMaintainanceView.xaml
	/// </summary>
	public partial class ConfigMaintainanceView : UserControl
	{
	}
}
