using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Class for ContextMenuLocationTracker attached property
    /// </summary>
    public class ContextMenuLocationTracker
    {
        /// <summary>
        /// Apply ContextMenuLocationTracker property
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
        DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(ContextMenuLocationTracker), new PropertyMetadata(false, ChangedCallback));

        /// <summary>
        /// OpenLocationPoint property
        /// </summary>
        public static readonly DependencyProperty OpenLocationPointProperty =
            DependencyProperty.RegisterAttached("OpenLocationPoint", typeof(Point), typeof(ContextMenuLocationTracker), new PropertyMetadata(new Point()));

        /// <summary>
        /// Called when property change is returned
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a ContextMenu is handled. On any other element the value is stored but has no
            // effect.
            ContextMenu contextMenu = d as ContextMenu;

            if (contextMenu == null)
                return;

            if (!(e.NewValue is bool))
                return;

            // The handler is static, so -= removes the same delegate that += added.
            if ((bool)e.NewValue == true)
                contextMenu.Opened += ContextMenu_Opened;
            else
                contextMenu.Opened -= ContextMenu_Opened;
        }

        /// <summary>
        /// ContextMenu_Opened callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Opened is a routed event. This skips Opened events raised by other elements and
            // routed through this menu, so only the menu's own opening records a point.
            if (sender != e.OriginalSource)
                return;

            ContextMenu contextMenu = e.OriginalSource as ContextMenu;
            if (contextMenu == null)
                return;

            // The mouse position is taken relative to PlacementTarget at the moment the menu
            // opens.
            Point point = Mouse.GetPosition(contextMenu.PlacementTarget);
            // For a ScrollViewer target, the point is passed through Shift with the viewer's
            // scroll offsets.
            if (contextMenu.PlacementTarget is ScrollViewer)
            {
                ScrollViewer scrollViewer = (ScrollViewer)contextMenu.PlacementTarget;
                point = point.Shift(scrollViewer.ContentHorizontalOffset, scrollViewer.VerticalOffset);
            }
            // Until the first opening, this property holds the default Point (0,0).
            SetOpenLocationPoint(contextMenu, point);
        }

        /// <summary>
        /// Enable property
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        /// <summary>
        /// set Enable property
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        /// <summary>
        /// get OpenLocationPoint
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Point GetOpenLocationPoint(DependencyObject obj)
        {
            return (Point)obj.GetValue(OpenLocationPointProperty);
        }

        /// <summary>
        /// set OpenLocationPoint
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetOpenLocationPoint(DependencyObject obj, Point value)
        {
            obj.SetValue(OpenLocationPointProperty, value);
        }
    }
}
