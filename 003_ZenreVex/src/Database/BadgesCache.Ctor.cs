using Common;
using ZenreVex.DataView;

namespace ZenreVex.Database
{
	public partial class BadgesCache
	{
		/// <summary>
		/// The badges active for a player and game type: loaded by BadgesLoader from the player's statistics on
		/// first use, and updated (publishing PlayerBadgeActivated/Deactivated) as the statistics change.
		/// </summary>
		public BadgesCache() : base(new BadgesLoader())
		{
			Workflow.EventAggregator.GetEvent<PsdChanged>().Subscribe(OnPsdChanged);
		}
	}
}
