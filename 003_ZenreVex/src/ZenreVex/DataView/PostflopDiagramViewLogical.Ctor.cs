using System.Collections.Generic;
using ZenreVex.Config;

namespace ZenreVex.DataView
{
	public partial class PostflopDiagramViewLogical
	{
		/// <summary>
		/// The diagram of the cell's filter from the stat data; vsHero keeps the hands played against the hero,
		/// betSizingId and boardGroupId (when not 0) the hands of that bet sizing and board group.
		/// </summary>
		public PostflopDiagramViewLogical(Model.PostflopDiagramCellContent viewProps, StatisticsViewData statViewData, StatisticsViewContext statViewContext,
			bool vsHero, int betSizingId, int boardGroupId)
		{
			this.viewProps = viewProps;
			this.statViewData = statViewData;
			this.statViewContext = statViewContext;
			IsUsePlayerPostflopDiagramCell = vsHero;
			PlayerPostflopDiagramBetOption = betSizingId;
			PlayerPostflopDiagramBoardType = boardGroupId;

			MinWidth = MinWidthPerCell;
			MinHeight = MinHeightPerCell;
			separatorBrush = ConfigPostflopDiagram.RestrictedDiagramTextForegound;
			Cells = new List<PostflopDiagramCellRenderData>();
			UpdateVisibleCellData();
		}
	}
}
