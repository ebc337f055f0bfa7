/*
 * View model for one preflop action row in a report filter grid. Text and action types both come
 * from the row's enum name, through the same ActionRowsHelper calls as the postflop row.
 */
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class PreflopActionRowViewModel: IFilterActionRowViewModel
	{
		public PreflopActionRows Row { get; set; }
		public int GridRow { get; set; }
		public int GridColumn { get; set; }
		public bool IsSelected { get; set; }

		/// <summary>
		/// Words are split on single spaces from ToString, and a new list is built on each access.
		/// </summary>
		public List<string> Actions => new List<string>(ToString().Split(' '));

		override public string ToString()
		{
			return ActionRowsHelper.ActionStampToFullActionsString(Row.ToString());
		}

		public List<ReportFilterActionViewModel> ActionViewModels
		{
			get
			{
				// This builds a new view model per action type on each get. The list must be
				// non-empty, because the last index is written next.
				List<ReportFilterActionViewModel> actionViewModels =
					ActionRowsHelper.ActionStampToActionTypes(Row.ToString()).Select(x => new ReportFilterActionViewModel { ActionType = x }).ToList();
				actionViewModels[actionViewModels.Count - 1].IsLastAction = true;
				return actionViewModels;
			}
		}
	}
}
