/*
 * Code-behind for the popup HUD editor window. It routes key presses to undo/redo on the
 * EditorViewModel and to copy, cut, paste, clear and delete commands on the current stat page, and
 * opens the preview popup. It also resizes the two side panels while their splitters are dragged
 * and saves the final widths to the editor config when a drag ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ObteTia;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Логика взаимодействия для EditorWindow.xaml
	/// </summary>
	public partial class EditorWindow : MaterialWindow
	{
		#region Member Variables

		private const double PROPERTIES_VIEW_MIN_WIDTH = 325;

		#endregion

		#region Function Members

		private void CloseButtonClick(object _sender, RoutedEventArgs _e)
		{
		}

		private void PreviewButtonClick(object _sender, RoutedEventArgs _e)
		{
			newTablePopup.IsOpen = true;
		}

		private void EditorWindowKeyDown(object _sender, RoutedEventArgs _e)
		{
			// Text boxes keep their own key handling, except those whose DataContext is a
			// TextCellContentViewModel, which fall through to the editor commands.
			if(_e.OriginalSource is TextBox && !(_e.OriginalSource.Cast<FrameworkElement>().DataContext is TextCellContentViewModel))
				return;

			var view_model = DataContext as EditorViewModel;
			var args = _e as KeyEventArgs;
			var key = args.Key;
			// Modifiers must equal exactly Control, so Ctrl+Shift+Z does not trigger undo.
			if(Keyboard.Modifiers == ModifierKeys.Control && key == Key.Z && view_model.UndoCommand.CanExecute(null))
				view_model.UndoCommand.Execute(null);
			else if(Keyboard.Modifiers == ModifierKeys.Control && key == Key.Y && view_model.RedoCommand.CanExecute(null))
				view_model.RedoCommand.Execute(null);

			if(view_model.SelectedPopup?.SelectedStatPage?.FocusedStatsTable != null)
			{
				if(Keyboard.Modifiers == ModifierKeys.Control && args.Key == Key.C && view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.CopyCommand.CanExecute(null))
					view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.CopyCommand.Execute(null);
				else if(Keyboard.Modifiers == ModifierKeys.Control && args.Key == Key.X && view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.CutCommand.CanExecute(null))
					view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.CutCommand.Execute(null);
				else if(Keyboard.Modifiers == ModifierKeys.Control && args.Key == Key.V && view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.PasteCommand.CanExecute(null))
					view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.PasteCommand.Execute(null);

				// Delete is tested outside the Ctrl chain and again below, so one Delete press can
				// both clear the focused table and delete the selected items.
				if(args.Key == Key.Delete)
				{
					if(view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.ClearCommand.CanExecute(null))
						view_model.SelectedPopup.SelectedStatPage.FocusedStatsTable.ClearCommand.Execute(null);
				}
			}
			if(args.Key == Key.Delete)
			{
				// This acts on RootPopup rather than SelectedPopup and does nothing when RootPopup
				// or its SelectedStatPage is null.
				view_model.RootPopup?.SelectedStatPage?.DeleleSelectedItemsCommand.Execute(null);
			}
		}

		private void PropertiesViewDragDelta(object _sender, DragDeltaEventArgs _e)
		{
			// A rightward drag (positive change) shrinks this panel. For example, MaxWidth 500
			// with a +50 drag becomes 450, and Width 340 would become 290 but is clamped to 325.
			PropertiesView.MaxWidth = Math.Max(PROPERTIES_VIEW_MIN_WIDTH, PropertiesView.MaxWidth - _e.HorizontalChange);
			// Width is NaN while auto-sized, and then only MaxWidth limits it.
			if(!double.IsNaN(PropertiesView.Width))
			{
				PropertiesView.Width = Math.Max(PROPERTIES_VIEW_MIN_WIDTH, Math.Min(PropertiesView.MaxWidth, PropertiesView.Width - _e.HorizontalChange));
			}
		}

		private void FiltersTreeViewDragDelta(object _sender, DragDeltaEventArgs _e)
		{
			// Here the sign is reversed: dragging right widens the filters tree, with the same 325
			// minimum.
			FiltersTreeView.MaxWidth = Math.Max(PROPERTIES_VIEW_MIN_WIDTH, FiltersTreeView.MaxWidth + _e.HorizontalChange);
			if(!double.IsNaN(FiltersTreeView.Width))
			{
				FiltersTreeView.Width = Math.Max(PROPERTIES_VIEW_MIN_WIDTH, Math.Min(FiltersTreeView.MaxWidth, FiltersTreeView.Width + _e.HorizontalChange));
			}
		}

		private void PropertiesViewDragCompleted(object _sender, DragCompletedEventArgs _e)
		{
			// Config is written once per completed drag, not on every delta.
			ConfigPopupHudEditor.I.PropertiesPanelWidth = PropertiesView.Width;
			ConfigPopupHudEditor.I.Save();
		}

		private void FiltersTreeViewDragCompleted(object _sender, DragCompletedEventArgs _e)
		{
			ConfigPopupHudEditor.I.FiltersTreeWidth = FiltersTreeView.Width;
			ConfigPopupHudEditor.I.Save();
		}

		#endregion

	}
}
