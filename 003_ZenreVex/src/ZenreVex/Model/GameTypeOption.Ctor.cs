using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public partial class GameTypeOption
    {
        /// <summary>
        /// A new game type of the game types page: any NL/PL hold'em cash game, a fish/reg option of no conditions
        /// (protobuf merges a loaded game type into these, so they hold no value the file would leave out).
        /// </summary>
        public GameTypeOption()
        {
            GameType = new GameType();
            FishRegOption = new FishRegOption();
        }

        /// <param name="popupProfileName">name of the popup profile chosen for the game type (0 when none is loaded by that name)</param>
        /// <param name="hudProfileName">name of the HUD profile chosen for the game type</param>
        /// <param name="fishRegOption">how its players are judged reg or fish (the default when null)</param>
        public GameTypeOption(int id, string name, GameType gameType, string popupProfileName, string hudProfileName, FishRegOption fishRegOption)
        {
            Id = id;
            Name = name;
            GameType = gameType;
            FishRegOption = fishRegOption ?? ZenreVex.Model.FishRegOption.Default;
            PopupProfileId = popupRepository?.ListObjects.FirstOrDefault(x => x.Name == popupProfileName)?.Id ?? 0;
            HudProfileId = hudRepository?.ListObjects.FirstOrDefault(x => x.Name == hudProfileName)?.Id ?? 0;
        }
    }
}
