/*
 * Holds the saved display options of one postflop diagram cell and the id of the filter it shows.
 * Default lazily builds one shared instance. CopyOptionsFrom overwrites the six option flags from
 * a diagram config and returns the same object, so calls can be chained. IsOptionsPersonal is true
 * when any of those six flags is set.
 */
using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;
using ZenreVex.Config;

namespace ZenreVex.Model
{
	[ProtoContract]
	public class PostflopDiagramCellContent : ProtoObject, IHasFiltersToImport, IFilterContainer
	{
		private int filterId;
		[ProtoMember(1)]
		public int FilterId { get => filterId; set => filterId = value; }
		[ProtoMember(2)]
		public bool IsVertical;
		[ProtoMember(3)]
		public bool ShowPercents;
		[ProtoMember(4)]
		public bool ShowHandsCount;
		[ProtoMember(5)]
		public bool ShowWeakHandsPercent;
		[ProtoMember(6)]
		public bool IndicatorsHasEqualSizes;
		[ProtoMember(7)]
		public bool DivideValuesByWtsd;

		private static PostflopDiagramCellContent defaultContent;

		/// <summary>
		/// The same instance is returned on every call, so a change made through it is seen by
		/// every later caller. Because ShowWeakHandsPercent is true here, IsOptionsPersonal() on
		/// Default returns true.
		/// </summary>
		public static PostflopDiagramCellContent Default
		{
			get
			{
				if (defaultContent == null)
				{
					defaultContent = new PostflopDiagramCellContent()
					{
						ShowPercents = false,
						ShowWeakHandsPercent = true
					};
				}
				return defaultContent;
			}
		}

		public bool IsOptionsPersonal()
		{
			if (ShowPercents ||
					ShowHandsCount ||
					ShowWeakHandsPercent ||
					IndicatorsHasEqualSizes ||
					DivideValuesByWtsd)
				return true;
			return IsVertical;
		}

		/// <summary>
		/// Yields exactly one id, FilterId, whatever its value and whatever the argument is.
		/// </summary>
		public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
		{
			yield return FilterId;
		}

		public PostflopDiagramCellContent CopyOptionsFrom(ConfigPostflopDiagram config)
		{
			IsVertical = config.IsVertical;
			ShowPercents = config.ShowPercents;
			ShowHandsCount = config.ShowHandsCount;
			ShowWeakHandsPercent = config.ShowWeakHandsPercent;
			IndicatorsHasEqualSizes = config.IndicatorsHasEqualSizes;
			DivideValuesByWtsd = config.DivideValuesByWtsd;
			return this;
		}
		
	}
}
