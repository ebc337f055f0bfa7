using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.Database
{
	public partial class BadgesCache
	{
		/// <summary>
		/// The badges active for a player in a game type, loaded by BadgesLoader and kept: updated when the player's
		/// statistics change (telling the program of each badge activated or deactivated), cleared when a badge is
		/// created, saved or deleted.
		/// </summary>
		public BadgesCache() : base(new BadgesLoader())
		{
			Workflow.EventAggregator.GetEvent<PsdChanged>().Subscribe(OnPsdChanged);
			Workflow.EventAggregator.GetEvent<MultiEntityCreated<Badge>>().Subscribe(_repository_ObjectCreated);
			Workflow.EventAggregator.GetEvent<MultiEntityDeleted<Badge>>().Subscribe(_repository_ObjectDeleted);
			Workflow.EventAggregator.GetEvent<MultiEntitySaved<Badge>>().Subscribe(_repository_ObjectModified);
		}
	}
}
