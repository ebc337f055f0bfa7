/*
 * Picks the hud or popup profile for a game type: the configured profile if its id resolves to an
 * entity, otherwise the first stored profile, otherwise a new default one.
 */
using System.Linq;

using Common;

using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
	public class ProfilesForGametypeProvider : IProfileForGametypeProvider
	{
		public HudProfile GetHudProfile(GameType gameType)
		{
			return ConfigGameTypes.I.GetHudProfileId(gameType).GetEntity<HudProfile>() ??
				Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault() ??
				new HudProfile();
		}

		public PopupProfile GetPopupProfile(GameType gameType)
		{
			return ConfigGameTypes.I.GetPopupProfileId(gameType).GetEntity<PopupProfile>() ??
				Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault() ??
				new PopupProfile();
		}
	}
}
