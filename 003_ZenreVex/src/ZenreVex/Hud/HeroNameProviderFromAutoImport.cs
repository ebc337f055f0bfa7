using ZenreVex.Config;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

#nullable enable

namespace ZenreVex.Hud
{
	public class HeroNameProviderFromAutoImport : IHeronameProvider
	{
		public Rooms Room { get; set; }
		private string? heroname;

		/// <summary>
		/// Keeps only the latest hand's name, and only while auto-import runs. A name set in the
		/// config always wins over it.
		/// </summary>
		private void OnHandParsed(Hand hand)
		{
			if (//accept only hands, imported from this room
				hand.Room == Room

				//hands without heroname are skipped
				&& hand.Heroname != null
				&& AutoImportWorker.IsStarted)
				heroname = hand.Heroname;
		}

		/// <summary>
		/// Heroname is not assured, that is null, if not setted in config out imported some hand
		/// </summary>
		public string? GetHeroname() => ConfigRooms.I.GetHeroname(Room) ?? heroname;
	}
}
