/*
 * Protobuf data types for profiles and note groups. PlayerTypeProfile marks players with fish or
 * reg flags, per-filter ranges with minimum opportunities, and Vpip, Pfr and hands ranges.
 * HudProfile owns a popup, and NotesContainer stores a note group's title and id. NoteGroup is a
 * plain, unserialized pair built from a container.
 */
using ZenreVex.Common;
using ProtoBuf;
using System;
using System.Runtime.CompilerServices;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
    public class NoteGroup
    {
        public string Title;
        public Guid Id;
    }

    [ProtoContract]
	public class PlayerTypeProfile : MultiEntity
	{
		[ProtoMember(1)]
		public bool IsFish;

		[ProtoMember(2)]
		public bool IsReg;

		[ProtoMember( 3 )]
		public System.Collections.Generic.List<FilterRange> FilterRanges;

		[ProtoMember(4)]
		public Range VpipRange;

		[ProtoMember(5)]
		public Range PfrRange;

		[ProtoMember(6)]
		public Range HandsRange;
	}

    [ProtoContract]
    public class FilterRange
    {
        [ProtoMember( 1 )]
        public int FilterId;

        [ProtoMember( 2 )]
        public Range Range;

        /// <summary>
        /// IsRequired makes protobuf-net write the value even when it is zero, which it would
        /// otherwise omit as the default.
        /// </summary>
        [ProtoMember( 3, IsRequired = true)]
        public int MinOpps;
    }

    [ProtoContract]
	public class HudProfile : MultiEntity, IHasPopup
	{
		/// <summary>
		/// Starts as an empty popup, so the property is non-null before deserialization or
		/// assignment; the setter can still replace it.
		/// </summary>
		private Popup _popup = new Popup();

		[ProtoMember(1)]
		public Popup Popup { [MethodImpl(MethodImplOptions.NoInlining)] get { return _popup; } [MethodImpl(MethodImplOptions.NoInlining)] set { _popup = value; } }
	}

	[ProtoContract]
	public class NotesContainer : ProtoObject
	{
		[ProtoMember(1)]
		public string NoteGroupTitle;

		[ProtoMember(2)]
		public Guid Id;

		/// <summary>
		/// Builds a new NoteGroup on each read, so changes to the returned object do not reach this
		/// container.
		/// </summary>
		public NoteGroup NoteGroup => new NoteGroup { Id = Id, Title = NoteGroupTitle };
	}
}
