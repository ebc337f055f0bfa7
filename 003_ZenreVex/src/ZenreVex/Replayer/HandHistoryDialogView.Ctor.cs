namespace ZenreVex.Replayer
{
	public partial class HandHistoryDialogView
	{
		public HandHistoryDialogView()
		{
			InitializeComponent();
		}
	}
}
