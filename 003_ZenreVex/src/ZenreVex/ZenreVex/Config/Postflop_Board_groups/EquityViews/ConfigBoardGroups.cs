/*
 * Holds three saved lists of board-group ids, one each for flop, turn and river. The lists are
 * reached through a shared instance that is loaded on first access, which can also return all
 * their ids without duplicates.
 */
using Common;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.Config
{
    [Serializable]
    [Config]
    [ViewModel(typeof(ConfigBoardGroupsViewModel))]
    [ProtoContract]
    public partial class ConfigBoardGroups : SingleFileObject<ConfigBoardGroups>
    {
        static  ConfigBoardGroups _instance;
        [ProtoMember(1)] public List<int> FlopGroups;
        [ProtoMember(2)] public List<int> TurnGroups;
        [ProtoMember(3)] public List<int> RiverGroups;

        public static ConfigBoardGroups I => _instance ?? (_instance = new ConfigBoardGroups().Load());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetAllBoardGroupsIds()
        {
            // Union drops repeated ids and keeps the order in which ids are first seen, so flop
            // [1,2] and turn [2,3] give 1, 2, 3.
            return FlopGroups.Union(TurnGroups).Union(RiverGroups);
        }
    }
}
