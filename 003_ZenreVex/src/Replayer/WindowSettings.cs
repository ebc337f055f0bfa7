using ProtoBuf;

namespace ZenreVex.Settings
{
    [ProtoContract]
    public class WindowSettings
    {
        [ProtoMember(1)]
        public bool IsOpen;
    }
}
