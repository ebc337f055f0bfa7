/*
 * Describes a filter group as a protobuf-serialized entity with four numbered fields and a ShortId
 * fetched from a repository on first read, then cached.
 */
using Common;
using ZenreVex.Common;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ZenreVex.Model
{
	[ProtoContract]
	public class FilterGroup : MultiEntity
	{
		/// <summary>
		/// The ProtoMember numbers are the wire tags, so renumbering them breaks reading previously
		/// serialized data.
		/// </summary>
		[ProtoMember(1)]
		public int FilterId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		[ProtoMember(2)]
		public string Abbreviation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		[ProtoMember(3)]
		public string Color { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		[ProtoMember(4)]
		public bool IsWeak { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		private ushort _shortId;
		public ushort ShortId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				// Zero marks "not fetched"; if GetShort returns 0, every read repeats the lookup.
				if ( _shortId == 0 )
				{
                    _shortId = Workflow.Get<FilterGroupsIdRepository>().GetShort( Id );
				}

				return _shortId;
			}
		}
	}
}
