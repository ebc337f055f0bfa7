/*
 * Holds a list of tab view models, the selected tab and a layout orientation flag for a test
 * popup. AddNewTab appends a tab named "new tab" and selects it. RemoveTab drops a tab and moves
 * the selection to the first tab that remains.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.PopupHudEditor
{
	public class TestPopupViewModel : ObservableObject
	{
		private ObservableCollection<TestTabViewModel> _tabs;
		private TestTabViewModel _selectedTab;
		private bool _isVerticalOrientation;
		private ICommand _addNewTabCommand;
		private RelayCommand<TestTabViewModel> _removeTabCommand;

		public ObservableCollection<TestTabViewModel> Tabs
		{
			get { return _tabs; }
			set
			{
				_tabs = value;
				this.RaisePropertyChanged( nameof( this.Tabs ) );
			}
		}
		public TestTabViewModel SelectedTab
		{
			get { return _selectedTab; }
			set
			{
				_selectedTab = value;
				this.RaisePropertyChanged( nameof( this.SelectedTab ) );
			}
		}

		public bool IsVerticalOrientation
		{
			get { return _isVerticalOrientation; }
			set
			{
				_isVerticalOrientation = value;
				this.RaisePropertyChanged( nameof( this.IsVerticalOrientation ) );
			}
		}

		public ICommand AddNewTabCommand
		{
			get { return _addNewTabCommand; }
			set { _addNewTabCommand = value; }
		}
		public RelayCommand<TestTabViewModel> RemoveTabCommand
		{
			get { return _removeTabCommand; }
			set { _removeTabCommand = value; }
		}

		private void AddNewTab()
		{
			var newTab = new TestTabViewModel { TabName = "new tab" };
			// Tabs must be assigned before this runs; a null collection throws here.
			this.Tabs.Add( newTab );
			this.SelectedTab = newTab;
		}
		private void RemoveTab( TestTabViewModel tab )
		{
			this.Tabs.Remove( tab );
			// Selection falls back to the first remaining tab, or to null once the list is empty,
			// even when the removed tab was not the selected one.
			this.SelectedTab = this.Tabs.FirstOrDefault();
		}
	}
}
