using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
	public partial class PostflopDiagramCellRenderData
	{
		/// <summary>
		/// The cell of a filter group in the diagram's bar: its share of the hands, placed after the cells before it
		/// (equal shares when the indicators have equal sizes); the options are the cell's own or the config's.
		/// </summary>
		public PostflopDiagramCellRenderData(PostflopDiagramCellContent viewProps, PostflopDiagramCellDataProxy cellData, PostflopDiagramDataProxy diagramData, List<PostflopDiagramCellRenderData> previousCells)
		{
			bool personal = viewProps.IsOptionsPersonal();
			var config = ConfigPostflopDiagram.I;

			FilterGroupId = cellData.FilterGroupId;
			FilterGroup = cellData.FilterGroup;
			HandsCount = cellData.HitedHandsCount;
			Background = cellData.FilterGroup?.Color ?? "Gray";
			IsVertical = personal ? viewProps.IsVertical : config.IsVertical;
			IndicatorsHasEqualSizes = personal ? viewProps.IndicatorsHasEqualSizes : config.IndicatorsHasEqualSizes;
			ShowHandsCount = personal ? viewProps.ShowHandsCount : config.ShowHandsCount;
			ShowPercents = personal ? viewProps.ShowPercents : config.ShowPercents;
			HandsCountFontSize = config.HandsCountFontSize > 0 ? config.HandsCountFontSize : 10;
			HandsCountForeground = "White";

			int groupsWithHands = Math.Max(1, diagramData.ListCellDataProxies.Count(x => x.HitedHandsCount > 0));
			double share = IndicatorsHasEqualSizes
				? 1d / groupsWithHands
				: diagramData.TotalHands == 0 ? 0 : (double)HandsCount / diagramData.TotalHands;

			Percents = diagramData.TotalHands == 0 ? 0 : (int)Math.Round(HandsCount * 100d / diagramData.TotalHands);
			RelativeStartPointX = previousCells.Sum(x => IsVertical ? x.RelativeHeight : x.RelativeWidth);
			RelativeWidth = IsVertical ? 1 : share;
			RelativeHeight = IsVertical ? share : 1;
		}
	}
}
