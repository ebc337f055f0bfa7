/*
 * A cash session view model that adds nothing to CashSessionViewModel and only passes on its
 * constructor arguments.
 */
using ZenreVex.Common;

namespace ZenreVex.DataView
{
	public class CurrentCashSessionViewModel : CashSessionViewModel
	{
		public CurrentCashSessionViewModel(CashSession cashSession, IPlayersProvider players ) : base( cashSession, players )
		{
		}
	}
}
