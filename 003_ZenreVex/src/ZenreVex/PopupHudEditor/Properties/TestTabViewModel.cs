/*
 * Represents one named tab whose header Rename switches into edit mode.
 */
using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public class TestTabViewModel : ObservableObject
	{
		private string _tabName;
		private bool _isHeaderInEditMode;
		private ICommand _renameCommand;

		public string TabName
		{
			get { return _tabName; }
			set
			{
				_tabName = value;
				this.RaisePropertyChanged( nameof( this.TabName ) );
			}
		}

		public bool IsHeaderInEditMode
		{
			get { return _isHeaderInEditMode; }
			set
			{
				_isHeaderInEditMode = value;
				this.RaisePropertyChanged( nameof( this.IsHeaderInEditMode ) );
			}
		}

		public ICommand RenameCommand
		{
			get { return _renameCommand; }
			set { _renameCommand = value; }
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// Returning TabName makes any string conversion of the tab show its name, which is
			// null until TabName is set.
			return this.TabName;
		}

		private void Rename()
		{
			// Only turns edit mode on; nothing in this class sets it back to false.
			this.IsHeaderInEditMode = true;
		}
	}
}
