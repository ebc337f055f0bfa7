using System;
using ProtoBuf;

namespace Common
{
    /// <summary>Where a PostgreSQL server answers and who logs in: host, port, user and password.</summary>
    [Serializable]
    [ProtoContract]
    public class ServerConnection
    {
        [ProtoMember(1)]
        public string Host { get; set; } = "localhost";

        [ProtoMember(2)]
        public int Port { get; set; } = 5432;

        [ProtoMember(3)]
        public string User { get; set; } = "postgres";

        [ProtoMember(4)]
        public string Password { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ServerConnection other
                   && string.Equals(Host, other.Host, StringComparison.OrdinalIgnoreCase)
                   && Port == other.Port
                   && User == other.User
                   && Password == other.Password;
        }

        public override int GetHashCode()
        {
            return (Host?.ToLowerInvariant().GetHashCode() ?? 0) ^ Port ^ (User?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            return $"{User}@{Host}:{Port}";
        }
    }
}
