/*
 * Holds one hand-strength operator choice for an editor. SetModel copies the model's Operator into
 * SelectedOperator and GetModel writes it back. Each setter raises a change notification under its
 * own property name so bound views refresh.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public partial class HandStrengthCardOperatorViewModel : ViewModelBase<HandStrengthCardOperator>, ISelectable
	{
		private readonly UndoRedoManager undoRedoMng = null;
		private HandStrengthOperators selectedOperator;
		private List<HandStrengthOperators> availableOperators;
		private bool isSelected;

		public override void SetModel( HandStrengthCardOperator model )
		{
			// Assigning through the property rather than the field means loading a model also
			// raises a SelectedOperator change notification.
			SelectedOperator = model.Operator;
		}

		/// <summary>
		/// Writes the selected operator into the model and returns it.
		/// </summary>
		public override HandStrengthCardOperator GetModel( HandStrengthCardOperator model )
		{
			// The caller's instance is updated in place and returned, not copied.
			model.Operator = SelectedOperator;
			return model;
		}

		/// <summary>
		/// The selected operator.
		/// </summary>
		public HandStrengthOperators SelectedOperator
		{
			get
			{
				return selectedOperator;
			}

			set
			{
				selectedOperator = value;
				// Raised on every assignment, even when the value is unchanged.
				RaisePropertyChanged( "SelectedOperator" );
			}
		}

		public List<HandStrengthOperators> AvailableOperators
		{
			get
			{
				return availableOperators;
			}

			set
			{
				availableOperators = value;
				RaisePropertyChanged( "AvailableOperators" );
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}

			set
			{
				isSelected = value;
				RaisePropertyChanged( "IsSelected" );
			}
		}
	}
}
