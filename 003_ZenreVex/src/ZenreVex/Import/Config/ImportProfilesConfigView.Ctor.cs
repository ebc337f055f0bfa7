using System.Windows.Controls;

namespace ZenreVex.Import
{
	public partial class ImportProfilesConfigView : UserControl
	{
		/// <summary>The profiles dialog's content before an import: each game type's HUD and popup profile.</summary>
		public ImportProfilesConfigView()
		{
			InitializeComponent();
		}
	}
}
