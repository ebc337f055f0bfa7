using System.Windows;

namespace ObteTia
{
    /// <summary>
    /// Items control that shows a selection marker under its selected item
    /// </summary>
    public interface IMaterialItemsControl
    {
        /// <summary>
        /// Moves the selection marker to the given bounds (or to the selected item when default)
        /// </summary>
        void AnimateSelectionMarker(Rect bounds = default);
    }
}
