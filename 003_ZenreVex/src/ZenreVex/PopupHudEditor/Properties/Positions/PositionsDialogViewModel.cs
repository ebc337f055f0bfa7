/*
 * Converts between a Positions flags value and ten per-seat checkbox booleans, plus an
 * all-selected flag, for a position picker. SetModel splits the flags into the booleans and
 * GetModel folds them back, so the booleans are the only state carried between those two calls.
 * CheckAll and UncheckAll set all ten seats at once. OnPropertyChanged recomputes
 * IsAllPositionsSelected from the rebuilt flags whenever a seat property changes.
 */
using System.Windows.Input;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.PopupHudEditor
{
	public partial class PositionsDialogViewModel : ViewModelBase<Positions>
	{
		private bool _isBB;
		private bool _isSB;
		private bool _isBTN;
		private bool _isCO;
		private bool _isMP2;
		private bool _isMP1;
		private bool _isMP;
		private bool _isUTG2;
		private bool _isUTG1;
		private bool _isUTG;
		private bool _isAllPositionsSelected;
		private ICommand _checkAllCommand;
		private ICommand _uncheckAllCommand;

		/// <inheritdoc />
		public override void SetModel( Positions model )
		{
			// Each boolean is true when its bit is set in model. For model = BTN | CO only IsBTN
			// and IsCO become true, and the other eight are cleared, so no earlier selection
			// survives.
			this.IsBB = ( model & Positions.BB ) != 0;
			this.IsBTN = ( model & Positions.BTN ) != 0;
			this.IsCO = ( model & Positions.CO ) != 0;
			this.IsMP = ( model & Positions.MP ) != 0;
			this.IsMP1 = ( model & Positions.MP1 ) != 0;

			this.IsMP2 = ( model & Positions.MP2 ) != 0;
			this.IsSB = ( model & Positions.SB ) != 0;
			this.IsUTG = ( model & Positions.UTG ) != 0;
			this.IsUTG1 = ( model & Positions.UTG1 ) != 0;
			this.IsUTG2 = ( model & Positions.UTG2 ) != 0;
		}

		/// <inheritdoc />
		public override Positions GetModel( Positions model )
		{
			// The incoming argument is discarded, so the result depends only on the ten booleans
			// and GetModel(x) returns the same value for any x.
			model = 0;

			// One bit is ORed in for each checked seat; with all ten false the result is 0.
			if ( this.IsBB )
				model |= Positions.BB;
			if ( this.IsBTN )
				model |= Positions.BTN;
			if ( this.IsCO )
				model |= Positions.CO;
			if ( this.IsMP )
				model |= Positions.MP;
			if ( this.IsMP1 )
				model |= Positions.MP1;
			if ( this.IsMP2 )
				model |= Positions.MP2;
			if ( this.IsUTG )
				model |= Positions.UTG;
			if ( this.IsUTG1 )
				model |= Positions.UTG1;
			if ( this.IsUTG2 )
				model |= Positions.UTG2;
			if ( this.IsSB )
				model |= Positions.SB;

			return model;
		}

		/// <summary>
		/// Every seat setter raises PropertyChanged even when the value is unchanged, so bound
		/// views refresh on each assignment.
		/// </summary>
		public bool IsBB
		{
			get { return _isBB; }
			set
			{
				_isBB = value;
				this.RaisePropertyChanged( nameof( this.IsBB ) );
			}
		}
		public bool IsSB
		{
			get { return _isSB; }
			set
			{
				_isSB = value;
				this.RaisePropertyChanged( nameof( this.IsSB ) );
			}
		}
		public bool IsBTN
		{
			get { return _isBTN; }
			set
			{
				_isBTN = value;
				this.RaisePropertyChanged( nameof( this.IsBTN ) );
			}
		}
		public bool IsCO
		{
			get { return _isCO; }
			set
			{
				_isCO = value;
				this.RaisePropertyChanged( nameof( this.IsCO ) );
			}
		}

		public bool IsMP2
		{
			get { return _isMP2; }
			set
			{
				_isMP2 = value;
				this.RaisePropertyChanged( nameof( this.IsMP2 ) );
			}
		}
		public bool IsMP1
		{
			get { return _isMP1; }
			set
			{
				_isMP1 = value;
				this.RaisePropertyChanged( nameof( this.IsMP1 ) );
			}
		}

		public bool IsMP
		{
			get { return _isMP; }
			set
			{
				_isMP = value;
				this.RaisePropertyChanged( nameof( this.IsMP ) );
			}
		}
		public bool IsUTG2
		{
			get { return _isUTG2; }
			set
			{
				_isUTG2 = value;
				this.RaisePropertyChanged( nameof( this.IsUTG2 ) );
			}
		}

		public bool IsUTG1
		{
			get { return _isUTG1; }
			set
			{
				_isUTG1 = value;
				this.RaisePropertyChanged( nameof( this.IsUTG1 ) );
			}
		}

		public bool IsUTG
		{
			get { return _isUTG; }
			set
			{
				_isUTG = value;
				this.RaisePropertyChanged( nameof( this.IsUTG ) );
			}
		}

		/// <summary>
		/// Derived flag kept in step by OnPropertyChanged; setting it directly does not change any
		/// seat.
		/// </summary>
		public bool IsAllPositionsSelected
		{
			get { return _isAllPositionsSelected; }
			set
			{
				_isAllPositionsSelected = value;
				this.RaisePropertyChanged( nameof( this.IsAllPositionsSelected ) );
			}
		}

		public ICommand CheckAllCommand
		{
			get { return _checkAllCommand; }
			set { _checkAllCommand = value; }
		}
		public ICommand UncheckAllCommand
		{
			get { return _uncheckAllCommand; }
			set { _uncheckAllCommand = value; }
		}

		/// <summary>
		/// Each flag is set through its property, so each one raises its own change notification.
		/// </summary>
		private void CheckAll()
		{
			this.IsBB = true;
			this.IsSB = true;
			this.IsBTN = true;
			this.IsCO = true;
			this.IsMP = true;
			this.IsMP1 = true;
			this.IsMP2 = true;
			this.IsUTG = true;
			this.IsUTG1 = true;
			this.IsUTG2 = true;
		}
		private void UncheckAll()
		{
			this.IsBB = false;
			this.IsSB = false;
			this.IsBTN = false;
			this.IsCO = false;
			this.IsMP = false;
			this.IsMP1 = false;
			this.IsMP2 = false;
			this.IsUTG = false;
			this.IsUTG1 = false;
			this.IsUTG2 = false;
		}

		private void OnPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			// Changes to IsAllPositionsSelected are skipped so that assigning it below does not
			// trigger another recompute.
			if ( e.PropertyName == nameof( this.IsAllPositionsSelected ) )
				return;

			// True only when the rebuilt flags equal the union of all ten positions; one unchecked
			// seat makes it false.
			bool isAllSelected = this.GetModel() == (Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 |
							 Positions.CO | Positions.BTN | Positions.SB | Positions.BB);
			// Assigning only on a real difference avoids raising a notification when the flag
			// already matches.
			if ( isAllSelected != this.IsAllPositionsSelected )
				this.IsAllPositionsSelected = isAllSelected;
		}
	}
}
