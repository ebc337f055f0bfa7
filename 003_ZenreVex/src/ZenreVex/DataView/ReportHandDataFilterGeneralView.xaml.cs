namespace ZenreVex.DataView {
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for ReportHandDataFilterGeneralView.xaml
	/// </summary>
	public partial class ReportHandDataFilterGeneralView : UserControl {
	}
}
