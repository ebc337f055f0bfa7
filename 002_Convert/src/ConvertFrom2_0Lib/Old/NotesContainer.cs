/*
 * Note group name plus a Guid id, stored as protobuf tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class NotesContainer
    {
        [ProtoMember(1)]
        public string NoteGroup;
        [ProtoMember(2)]
        public Guid Id;
    }
}
