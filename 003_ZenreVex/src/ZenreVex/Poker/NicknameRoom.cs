using System;
using ProtoBuf;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A player: nickname and room. Written "Nickname,ABBR" (room abbreviation), the form of the notes file names.
    /// </summary>
    [ProtoContract]
    public partial struct NicknameRoom : IEquatable<NicknameRoom>
    {
        [ProtoMember(1)]
        public string Nickname { get; set; }

        [ProtoMember(2)]
        public Rooms Room { get; set; }

        public NicknameRoom(string nickname, Rooms room)
        {
            Nickname = nickname;
            Room = room;
        }

        /// <summary>
        /// "Nickname,ABBR"
        /// </summary>
        public string ToStr() => Nickname + "," + Room.ToAbbreviation();

        public bool Equals(NicknameRoom other) => Room == other.Room && string.Equals(Nickname, other.Nickname, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is NicknameRoom other && Equals(other);

        public override int GetHashCode() => ((Nickname?.GetHashCode() ?? 0) * 397) ^ (int)Room;

        public static bool operator ==(NicknameRoom a, NicknameRoom b) => a.Equals(b);

        public static bool operator !=(NicknameRoom a, NicknameRoom b) => !a.Equals(b);
    }

    public static class NicknameRoomExtensions
    {
        public static NicknameRoom ToNicknameRoom(this string nickname, Rooms room) => new NicknameRoom(nickname, room);
    }
}
