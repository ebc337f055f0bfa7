/*
 * Lets a drag thumb resize the filter tree panel with a minimum width, saves the width after each
 * drag, and maps Ctrl+Z and Ctrl+Y to undo and redo on the selected pool entity.
 */
using Common;
using ZenreVex.Common;
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ObteTia;

namespace ZenreVex.FilterEditor
{
    public partial class FilterEditorWindow : MaterialWindow
    {
        private const double filtersPanelMinWidth = 325;

        private void thumb_DragDelta( object sender, DragDeltaEventArgs e )
        {
            // The cap moves with the drag but stays at least 325, e.g. MaxWidth 400 dragged by
            // -100 gives 325.
            FiltersTreeView.MaxWidth = Math.Max( filtersPanelMinWidth, FiltersTreeView.MaxWidth + e.HorizontalChange );
            // While Width is NaN (auto-sized), only the cap moves.
            if ( !double.IsNaN( FiltersTreeView.Width ) )
                FiltersTreeView.Width = Math.Max( filtersPanelMinWidth, Math.Min( FiltersTreeView.MaxWidth, FiltersTreeView.Width + e.HorizontalChange ) );
        }

        private void thumb_DragCompleted( object sender, DragCompletedEventArgs e )
        {
            // Saved once per completed drag, not on every delta.
            ConfigFilterEditorWindow.I.FiltersTreeWidth = FiltersTreeView.Width;
            ConfigFilterEditorWindow.I.Save();
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            // Modifiers must be exactly Control, so Ctrl+Shift+Z does nothing, and with no
            // selected item neither key does anything.
            if ( e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control )
                DataContext.Cast<FilterEditorViewModel>().EntitiesPool.SelectedItem?.UndoExecute();
            else if ( e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control )
                DataContext.Cast<FilterEditorViewModel>().EntitiesPool.SelectedItem?.RedoExecute();
        }
    }
}
