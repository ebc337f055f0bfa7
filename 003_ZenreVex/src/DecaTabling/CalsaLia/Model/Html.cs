/*
 * Declares an empty protobuf contract type for a notes icon cell's content.
 */
using System.Runtime.CompilerServices;
using ZenreVex.Poker;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class NotesIconCellContent : ProtoObject
    {
    }
}
