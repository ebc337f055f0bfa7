using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// Gives the HUD and popup profiles chosen for a game type.
    /// </summary>
    public interface IProfileForGametypeProvider
    {
        HudProfile GetHudProfile(GameType gameType);

        PopupProfile GetPopupProfile(GameType gameType);
    }
}
