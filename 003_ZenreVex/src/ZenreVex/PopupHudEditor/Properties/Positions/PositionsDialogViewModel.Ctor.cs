using Common;
using ZenreVex.Poker;

namespace ZenreVex.PopupHudEditor
{
	public partial class PositionsDialogViewModel
	{
		/// <summary>
		/// Positions picker over a set of positions: check/uncheck all commands, and "all selected" kept up to date.
		/// </summary>
		public PositionsDialogViewModel( Positions model ) : base( model, false )
		{
			this.CheckAllCommand = new RelayCommand( this.CheckAll );
			this.UncheckAllCommand = new RelayCommand( this.UncheckAll );
			this.PropertyChanged += this.OnPropertyChanged;
			this.SetModel( model );
		}
	}
}
