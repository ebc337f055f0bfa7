/*
 * Gives a hand-strength card cell a left-only Thickness so that cells line up by tree depth:
 * (deepest level − level of the cell's ParentCard) × IndentPerTreeLevel. The deepest level comes
 * from the root expression panel if there is one, otherwise from the cards under the root card.
 */
using System.Windows;

using Common;

namespace ZenreVex.FilterEditor
{
	public class HandStrengthCardCellPaddingConverter : MarkupConverter
	{
		#region Fields

		private double indentPerTreeLevel;

		#endregion

		#region Properties

		public double IndentPerTreeLevel { get => indentPerTreeLevel; set => indentPerTreeLevel = value; }

		#endregion

		#region Public Methods and Operators

		public override object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			HandStrengthCardCellViewModel handStrengthCardCellViewModel = (HandStrengthCardCellViewModel)value;
			HandStrengthExpressionPanelViewModel rootParent = ViewModelTreeHelper.FindRootParent<HandStrengthExpressionPanelViewModel>(handStrengthCardCellViewModel);
			if (rootParent != null && handStrengthCardCellViewModel.ParentCard != null)
			{
				// For example, with a deepest level of 3, a parent at level 1 and an indent of 10,
				// the left margin is 20.
				return new Thickness((rootParent.MaxCardsTreeLevel - handStrengthCardCellViewModel.ParentCard.TreeLevel) * this.IndentPerTreeLevel, 0, 0, 0);
			}

			if (handStrengthCardCellViewModel.ParentCard != null && rootParent == null)
			{
				HandStrengthCardViewModel parent = ViewModelTreeHelper.FindRootParent<HandStrengthCardViewModel>(handStrengthCardCellViewModel);
				if (parent != null)
				{
					return new Thickness((ViewModelTreeHelper.FindRootParent<HandStrengthCardViewModel>(handStrengthCardCellViewModel).GetAllCards().MaxOrDefault(x => x.TreeLevel) - handStrengthCardCellViewModel.ParentCard.TreeLevel) * this.IndentPerTreeLevel, 0, 0, 0);
				}
			}

			// Cells without a ParentCard, or with no root of either kind, get zero padding.
			return new Thickness();
		}

		#endregion
	}
}
