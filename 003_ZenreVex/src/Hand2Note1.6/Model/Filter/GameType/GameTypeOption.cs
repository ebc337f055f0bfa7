/*
 * Holds one game type choice with a display name, id, game type, fish/reg option and linked popup
 * and HUD profile ids, all serialized by protobuf-net. The linked profiles are looked up from
 * their ids on each read and kept out of JSON.
 */
using System;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using Newtonsoft.Json;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class GameTypeOption : IEquatable<GameTypeOption>
    {
        /// <summary>
        /// Runs once, before the type is first used, and stores both profile repositories from
        /// Workflow in static fields.
        /// </summary>
        static GameTypeOption()
        {
            hudRepository = Workflow.Get<Repository<HudProfile>>();

            popupRepository = Workflow.Get<Repository<PopupProfile>>();
        }

        private static Repository<HudProfile> hudRepository;
        private static Repository<PopupProfile> popupRepository;

        /// <summary>
        /// Protobuf tag numbers identify fields in serialized data, so renumbering them breaks
        /// reading data written earlier.
        /// </summary>
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public GameType GameType { get; set; }

        [ProtoMember(4)]
        public FishRegOption FishRegOption { get; set; }

        [ProtoMember(5)]
        public int PopupProfileId { get; set; }

        [ProtoMember(6)]
        public int HudProfileId { get; set; }

        [JsonIgnore]
        public PopupProfile PopupProfile => PopupProfileId.GetEntity<PopupProfile>();

        [JsonIgnore]
        public HudProfile HudProfile => HudProfileId.GetEntity<HudProfile>();

        /// <summary>
        /// Two options count as equal when their GameType values match, whatever their names, ids
        /// or profiles.
        /// </summary>
        public bool Equals(GameTypeOption other)
        {
            return other.GameType.Equals(GameType);
        }

        public static GameTypeOption Unrecognized
        {
            get
            {
                // Builds a new instance on every get, with unset ids.
                return new GameTypeOption
                {
                    Name = "Unrecognized",
                    GameType = GameType.Empty
                };
            }
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
