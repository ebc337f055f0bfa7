using System.Windows;
using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorWindow
	{
		/// <summary>
		/// A tab's title box, shown by the tab menu's Rename (StatPageViewModel.RenameCommand), takes the keyboard when
		/// it shows; the tab leaves its edit mode when the box loses it.
		/// </summary>
		private void TabTitleBoxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
				sender.Cast<UIElement>().Focus();
		}

		private void TabTitleBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			sender.Cast<FrameworkElement>().DataContext.Cast<StatPageViewModel>().IsHeaderInEditMode = false;
		}
	}
}
