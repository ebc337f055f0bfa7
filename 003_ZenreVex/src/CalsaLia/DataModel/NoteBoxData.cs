/*
 * Protobuf-serializable note model. A Note ties a group id and name, a write time and a filter id
 * to one NoteBoxData, which holds XAML document text plus a list of hand texts with offsets. The
 * ToString overrides produce multi-line debug text.
 */
using Common;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    [Serializable, ProtoContract]
    public partial class Note
    {
        [ProtoMember(1)]
        public Guid Id;

        [ProtoMember(2)]
        public Guid NoteGroupId;

        [ProtoMember(3)]
        public string NoteGroupName;

        [ProtoMember(4)]
        public NoteBoxData NoteBoxData;

        [ProtoMember(5)]
        public DateTime DateWritten;

        [ProtoMember(6)]
        public int FilterId;
    }

    [Serializable, ProtoContract]
    public partial class NoteBoxData
    {
        [ProtoMember(1)]
        public string DocumentsXaml;

        [ProtoMember(2)]
        public List<NotedHand> NotedHands;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmpty()
        {
            // The box is empty only when the text is null, blank or whitespace and there are no
            // noted hands; either one alone makes it non-empty.
            return string.IsNullOrWhiteSpace(DocumentsXaml) && NotedHands.Count == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("{0}. \n{1} == {2}\n{3} = \n{4}",
                nameof(NoteBoxData),
                nameof(DocumentsXaml), DocumentsXaml,
                nameof(NotedHands), NotedHands.AggregateToStr(x => x.ToString(), "\n"));
        }
    }

    [Serializable, ProtoContract]
    public class NotedHand
    {
        [ProtoMember(1)]
        public string Hh;

        [ProtoMember(2)]
        public int OffsetIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Only the first line of Hh is shown, split on '\n', so a multi-line hand text stays
            // on one line in the output.
            return string.Format("{0}. {1} = {2}, {3} = {4}...",
                nameof(NotedHand),
                nameof(OffsetIndex), OffsetIndex,
                nameof(Hh), Hh.Split('\n')[0]);
        }
    }
}
