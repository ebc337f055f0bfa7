/*
 * Supplies players as nickname and room pairs, from either one fixed player or a list. The
 * extension method returns the nickname of the first supplied player whose room equals the hand's
 * room and whom the hand contains.
 */
#region

using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

#endregion

namespace ZenreVex.Common
{
    public static class PlayersProviderExtensions
    {
        public static string GetFirstPlayerNickname(this IPlayersProvider provider, ZenreVex.ParseAndProcess.Hand hand) =>
            provider.GetPlayers().FirstOrDefault(x => hand.Room == x.Room && hand.ContainsPlayer(x.Nickname)).Nickname;
    }

    public class SinglePlayersProvider : IPlayersProvider
    {
        private readonly NicknameRoom _player;

        public SinglePlayersProvider(NicknameRoom player)
        {
            _player = player;
        }

        public IEnumerable<NicknameRoom> GetPlayers()
        {
            // This iterator yields the single stored player each time GetPlayers is enumerated.
            yield return _player;
        }
    }

    public class MultiplePlayerProvider : IPlayersProvider
    {
        private readonly List<NicknameRoom> _players;

        public MultiplePlayerProvider(List<NicknameRoom> players)
        {
            _players = players;
        }

        /// <summary>
        /// Returns the stored list itself, so later changes to the list passed to the constructor
        /// show up here.
        /// </summary>
        public IEnumerable<NicknameRoom> GetPlayers() => _players;
    }
}
