using Common;
using ZenreVex.Import;
using ZenreVex.Poker;

#nullable enable

namespace ZenreVex.Hud
{
	public partial class HeroNameProviderByHh
	{
		/// <summary>
		/// The hero of the room is the one of the config, else the hero of the last hand auto imported from the room.
		/// </summary>
		public HeroNameProviderByHh(Rooms room)
		{
			this.room = room;
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandParsed);
		}
	}
}
