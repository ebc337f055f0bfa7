using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Common
{
    [Serializable]
    [ProtoContract]
    public partial class ConfigPlayerDialog : SingleFileObject<ConfigPlayerDialog>
    {
        /// <summary>
        /// Cache behind I, empty until the first access.
        /// </summary>
        static ConfigPlayerDialog instance;

        [ProtoMember(1)] public List<NicknameRoom> LastSelectedPlayers;
    
        [ProtoMember(2)]public List<int> LastSelectedAliasIds;

        public const int MaxAliasesToKeep = 5;
        public const int MaxPlayersToKeep = 10;

        /// <summary>
        /// The first read builds a new object and returns what its Load() call gives; every later
        /// read returns that cached object.
        /// </summary>
        public static ConfigPlayerDialog I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance ?? ( instance = (new ConfigPlayerDialog()).Load()); }
        }

        /// <summary>
        /// Select is deferred, so each enumeration looks up every stored id again through GetEntity
        /// and passes the results through NotNull.
        /// </summary>
        public IEnumerable<Model.PlayerAlias> LastSelectedAliases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.LastSelectedAliasIds.Select(x => x.GetEntity<Model.PlayerAlias>()).NotNull(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAliasSelected(int aliasId)
        {
            // Removing before inserting keeps each id once. For example, selecting 7 in [3,7,9]
            // gives [7,3,9].
            this.LastSelectedAliasIds.RemoveIfExists(aliasId);
            this.LastSelectedAliasIds.Insert(0, aliasId);

            // The loop trims from the end until at most 5 ids remain, so the oldest are dropped
            // first.
            while (LastSelectedAliasIds.Count > MaxAliasesToKeep)
            {
                this.LastSelectedAliasIds.RemoveLast();
            }
            OnSelectedEntityAction?.Invoke(aliasId.GetEntity<Model.PlayerAlias>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnPlayerSelected(NicknameRoom player)
        {
            // If the player is already first, the list is left unchanged and false is returned,
            // but the action still fires.
            if (object.Equals(this.LastSelectedPlayers.FirstOrDefault(), player))
            {
                OnSelectedEntityAction?.Invoke(player);
                return false;
            }

            this.LastSelectedPlayers.RemoveIfExists(player);
            this.LastSelectedPlayers.Insert(0, player);

            // This drops the last entry once when the count goes above 10; callers get true
            // whenever the order changed.
            if (this.LastSelectedPlayers.Count > MaxPlayersToKeep)
            {
                this.LastSelectedPlayers.RemoveLast();
            }

            OnSelectedEntityAction?.Invoke(player);
            return true;
        }
    }
}
