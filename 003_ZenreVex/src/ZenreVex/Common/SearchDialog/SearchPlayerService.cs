using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Common.SearchDialog
{
    // Сервис поиска плееров
    public class SearchPlayerService
    {
        /// <summary>
        /// Lists every player from PlayersRepository in a search dialog and returns the chosen one
        /// as a NicknameRoom. When the dialog call returns null, the result is null.
        /// </summary>
        public static NicknameRoom? ShowSearchPlayerDialog()
        {
            return
                SearchDialogService<PlayerViewModel>.ShowSearchDialog(
                    $"{ZenreVex.Properties.Common.Search} {ZenreVex.Properties.Poker.Player.ToLower()}...",
                    Workflow.Get<PlayersRepository>()
                        .GetAllPlayers()
                        .Select(x => new PlayerViewModel {Nickname = x.Player.Nickname, Room = x.Player.Room}),
                    x =>
                    {
                        // Size limits applied to the dialog window through the configuration
                        // callback.
                        x.MinWidth = 350;
                        x.MinHeight = 300;
                        x.MaxHeight = 700;
                    })?.ToNicknameRoom();
        }

        // Вью-модель плеера
        private class PlayerViewModel : ISearchableItem
        {
            public string Nickname;
            public Rooms Room;
            private bool _hitsSearchCriteria;
            private int _searchPriority;

            public NicknameRoom ToNicknameRoom()
            {
                NicknameRoom result = new NicknameRoom();
                result.Nickname = Nickname;
                result.Room = Room;

                return result;
            }

            public string SearchableText
            {
                // Only the nickname is exposed as searchable text, so the room never affects
                // matching.
                get { return Nickname; }
            }

            public bool HitsSearchCriteria
            {
                get { return _hitsSearchCriteria; }
                set { _hitsSearchCriteria = value; }
            }

            public int SearchPriority
            {
                get { return _searchPriority; }
                set { _searchPriority = value; }
            }

            public override string ToString()
            {
                // The displayed text adds the room's abbreviation after the nickname, which tells
                // apart equal nicknames in different rooms.
                return $"{Nickname} ({Room.ToAbbreviation()})";
            }
        }
    }
}
