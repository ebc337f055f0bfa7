using System.Windows.Controls;

namespace ZenreVex.Import
{
	public partial class ImportView : UserControl
	{
		public ImportView()
		{
			InitializeComponent();
		}
	}
}
