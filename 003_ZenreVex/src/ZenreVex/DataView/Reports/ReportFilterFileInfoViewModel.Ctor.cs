namespace ZenreVex.DataView.Reports
{
	public partial class ReportFilterFileInfoViewModel
	{
		public ReportFilterFileInfoViewModel(ReportFilterFileInfo model)
		{
			OnModelChanged(model);
		}
	}
}
