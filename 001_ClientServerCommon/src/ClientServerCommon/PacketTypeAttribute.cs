/*
 * Marks a class with a packet type and exposes that type as an integer Id.
 */
using System;

namespace ClientServerCommon
{
    [AttributeUsage(AttributeTargets.Class)]
    public partial class PacketTypeAttribute : Attribute
    {
        public PacketTypes PacketType { get; set; }

        public int Id => (int) PacketType;
    }
}
