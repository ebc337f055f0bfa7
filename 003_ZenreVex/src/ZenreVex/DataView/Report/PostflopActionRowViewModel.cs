/*
 * View model for one postflop action row in a report filter grid. The row's enum name is passed
 * through ActionRowsHelper to get both a readable action string and a list of action types. The
 * grid position and selection state are plain settable properties.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Poker;
using System.Linq;

namespace ZenreVex.DataView
{
	public partial class PostflopActionRowViewModel : IFilterActionRowViewModel
	{
		public PostflopActionRows Row { get; set; }
		public int GridRow { get; set; }
		public int GridColumn { get; set; }
		public bool IsSelected { get; set; }

		override public string ToString()
		{
			return ActionRowsHelper.ActionStampToFullActionsString(Row.ToString());
		}

		/// <summary>
		/// The list is rebuilt from ToString on every read, so editing the returned list does not
		/// change the row.
		/// </summary>
		public List<string> Actions => new List<string>(ToString().Split(' '));

		public List<ReportFilterActionViewModel> ActionViewModels
		{
			get
			{
				// Every read creates fresh view models, so IsLastAction set here lives only on
				// that returned list.
				List<ReportFilterActionViewModel> actionViewModels =
					ActionRowsHelper.ActionStampToActionTypes(Row.ToString()).Select(x => new ReportFilterActionViewModel { ActionType = x }).ToList();
				// This assumes the stamp yields at least one action type. Only the final element
				// is flagged, so the view can tell the row's closing action apart.
				actionViewModels[actionViewModels.Count - 1].IsLastAction = true;
				return actionViewModels;
			}
		}

		public string ContentTextBlock => Actions.AggregateToStr(" | ");
	}
}
