/*
 * Indents a hand-strength operator to match its enclosing card: (deepest card level − that card's
 * level) × IndentPerTreeLevel, applied to the left only. Unlike the cell converter, the card is
 * the nearest HandStrengthCardViewModel ancestor found by FindParent.
 */
using System.Windows;

using Common;

using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class HandStrengthOperatorPaddingConverter : MarkupConverter
	{
		#region Fields

		private double indentPerTreeLevel;

		#endregion

		#region Properties

		public double IndentPerTreeLevel { get => this.indentPerTreeLevel; set => this.indentPerTreeLevel = value; }

		#endregion

		#region Public Methods and Operators

		public override object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			HandStrengthCardOperatorViewModel handStrengthCardOperatorViewModel = (HandStrengthCardOperatorViewModel)value;
			HandStrengthExpressionPanelViewModel rootExpressionPanelViewModel = ViewModelTreeHelper.FindRootParent<HandStrengthExpressionPanelViewModel>(handStrengthCardOperatorViewModel);
			HandStrengthCardViewModel parentCardViewModel = ViewModelTreeHelper.FindParent<HandStrengthCardViewModel>(handStrengthCardOperatorViewModel);

			if (rootExpressionPanelViewModel != null && parentCardViewModel != null)
			{
				// For example, a deepest level of 2 with a parent at level 2 gives no indent,
				// because the deepest cards sit flush.
				return new Thickness((rootExpressionPanelViewModel.MaxCardsTreeLevel - parentCardViewModel.TreeLevel) * this.IndentPerTreeLevel, 0, 0, 0);
			}

			// With no expression panel, the deepest level is taken from every card under the root
			// card; MaxOrDefault is used for that maximum.
			if (parentCardViewModel != null && rootExpressionPanelViewModel == null)
			{
				HandStrengthCardViewModel parent = ViewModelTreeHelper.FindRootParent<HandStrengthCardViewModel>(handStrengthCardOperatorViewModel);
				if (parent != null)
				{
					return new Thickness((ViewModelTreeHelper.FindRootParent<HandStrengthCardViewModel>(handStrengthCardOperatorViewModel).GetAllCards().MaxOrDefault(x => x.TreeLevel) - parentCardViewModel.TreeLevel) * this.IndentPerTreeLevel, 0, 0, 0);
				}
			}

			// Operators with no enclosing card, or with no root of either kind, get zero padding.
			return new Thickness();
		}

		#endregion
	}
}
