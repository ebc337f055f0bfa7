using System.Windows.Controls;

namespace ZenreVex.Config
{
	/// <summary>
	/// Interaction logic for ConfigGameTypesView.xaml
	/// </summary>
	public partial class ConfigGameTypesView : UserControl
	{
	}
}
