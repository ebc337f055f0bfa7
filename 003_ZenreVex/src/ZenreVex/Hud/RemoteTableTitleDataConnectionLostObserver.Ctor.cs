namespace ZenreVex.Hud
{
	public partial class RemoteTableTitleDataConnectionLostObserver
	{
		public RemoteTableTitleDataConnectionLostObserver(string tableTitle)
		{
			this.tableTitle = tableTitle;
		}
	}
}
