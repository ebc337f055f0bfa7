namespace ZenreVex.Replayer
{
	public partial class ReplayerNavigationView
	{
		public ReplayerNavigationView()
		{
			InitializeComponent();
		}
	}
}
