using System.Collections.Generic;
using Common;
using ZenreVex.Poker;
using System.Linq;

namespace ZenreVex.DataView
{
	public class PostflopActionRowViewModel : IFilterActionRowViewModel
	{
		public PostflopActionRows Row { get; set; }
		public int GridRow { get; set; }
		public int GridColumn { get; set; }
		public bool IsSelected { get; set; }

		override public string ToString()
		{
			return Row.ToString().ActionStampToFullActionsString();
		}

		public List<string> Actions => new List<string>(ToString().Split(' '));

		public List<ReportFilterActionViewModel> ActionViewModels
		{
			get
			{
				List<ReportFilterActionViewModel> actionViewModels =
					Row.ToString().ActionStampToActionTypes().Select(x => new ReportFilterActionViewModel { ActionType = x }).ToList();
				actionViewModels[actionViewModels.Count - 1].IsLastAction = true;
				return actionViewModels;
			}
		}

		public string ContentTextBlock => Actions.AggregateToStr(" | ");
	}
}
