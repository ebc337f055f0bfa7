/*
 * Serializable bound for one filter statistic, holding a filter id, a value range and a minimum
 * opportunities count.
 */
using Common;
using ZenreVex.Common;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ZenreVex.Model
{
	[ProtoContract]
	public partial class FilterStatRange
	{
		[ProtoMember(1)]
		public int FilterId;
		[ProtoMember(2)]
		public Range Range;
		[ProtoMember(3)]
		public int MinOpportuniesCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDescription()
		{
			var filterByID = MultyEntityExtensions.GetFilter( FilterId );

			// Null when no filter has this id; otherwise the range text uses the filter's name and
			// precision 2, with the minimum appended.
			return filterByID == null ? null : Range.GetDescription( filterByID.Name, 2 ) + $" (min opps = {MinOpportuniesCount})";
		}
	}
}
