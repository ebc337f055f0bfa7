namespace ClientServerCommon
{
    public partial class PacketTypeAttribute
    {
        public PacketTypeAttribute(PacketTypes packetType)
        {
            PacketType = packetType;
        }
    }
}
