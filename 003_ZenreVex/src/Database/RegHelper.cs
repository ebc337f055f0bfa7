/*
 * Decides whether a player counts as a regular and remembers the answer per nickname and room. A
 * colour marker set by the user wins over everything else. Without one, the player's base stats
 * are judged by the game type's fish/reg option. A cached answer stays until RemoveFromCache drops
 * that player or a game-type change clears the whole cache. Every cache access goes through one
 * lock.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public partial class RegHelper : IRegHelper
    {
        private PlayersBaseStatsRepository _playersBaseStatsRepository;
        private IColorMarkersProvider _iColorMarkersProvider;
        /// <summary>
        /// Keyed only by nickname and room, so a stored answer is returned for any later
        /// gameTypeOption until the entry is removed or the cache is cleared.
        /// </summary>
        public Dictionary<NicknameRoom, bool> _cache = new Dictionary<NicknameRoom, bool>();
        public object _lockObject = new object();
        private IColorMarkersProvider iColorMarkersProvider => _iColorMarkersProvider ?? (_iColorMarkersProvider = Workflow.Get<IColorMarkersProvider>());
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsReg(string nickname, Rooms room, GameTypeOption gameTypeOption)
        {
            lock (_lockObject)
            {
                bool res = false;
                NicknameRoom player = nickname.ToNicknameRoom(room);
                // A cached false is a real answer too, so a player once judged not a regular is
                // not looked up again.
                if (!_cache.TryGetValue(player, out res))
                {
                    ColorMarker marker = iColorMarkersProvider.GetMarkerSetByUser(nickname.ToNicknameRoom(room));
                    if (marker != null)
                    {
                        res = marker.IsReg;
                    }
                    else
                    {
                        // Waits for player loading to finish, so a player is not marked
                        // non-regular just because their stats have not loaded yet.
                        _playersBaseStatsRepository.WaitLoadingPlayers();
                        BaseStats playersStat = _playersBaseStatsRepository.Get(nickname, room);
                        // A player with no stored stats counts as not a regular.
                        res = playersStat != null ? gameTypeOption.FishRegOption.IsReg(playersStat) : false;
                    }
                    _cache.Add(player, res);
                }
                return res;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveFromCache(NicknameRoom player)
        {
            lock (_lockObject)
            {
                _cache.RemoveIfExists(player);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gameTypeDataRepo_ObjectModified(ConfigGameTypes gt)
        {
            lock (_lockObject)
            {
                // Every cached answer depends on the game-type settings, so any change to them
                // drops them all.
                _cache.Clear();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _pus_OnPublishMarkerChanged(PlayerColorMarker n)
        {
            // Only the marker's player is dropped. Their next IsReg call rereads the marker or the
            // stats.
            RemoveFromCache(n.Player);
        }
    }
}
