using System.Windows.Input;
using Common;

namespace ZenreVex.FilterEditor
{
	public partial class FilterViewModel
	{
		/// <summary>The action details panel's arrow: collapses or expands the panel (IsActionDetailsCollapsed).</summary>
		public ICommand SwitchIsActionDetailsCollapsedCommand => new RelayCommand(() => IsActionDetailsCollapsed = !IsActionDetailsCollapsed);
	}
}
