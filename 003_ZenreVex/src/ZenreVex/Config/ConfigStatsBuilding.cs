/*
 * Holds one required boolean setting behind a lazily loaded shared instance, tagged for a view
 * model and an automatic view.
 */
using System;
using Common;
using Common.FileLocker;
using ProtoBuf;

namespace ZenreVex.Config
{
    [Serializable]
    [ViewModel(typeof(ConfigStatsBuildingViewModel))]
	[ProtoContract]
	[Config]
    [AutoView]
    public class ConfigStatsBuilding : SingleFileObject<ConfigStatsBuilding>
    {
        private static ConfigStatsBuilding instance;

        public static ConfigStatsBuilding I => instance ?? (instance = new ConfigStatsBuilding().Load());

        /// <summary>
        /// IsRequired makes protobuf-net write the field even when it is false.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool AutoHeroIsFishOr1RegLeft;
    }
}
