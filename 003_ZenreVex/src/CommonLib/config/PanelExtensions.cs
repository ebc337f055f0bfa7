using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// Fluent helpers for building panels in code (as LayoutExtensions): children added in one call, the dock side set.
    /// </summary>
    public static class PanelExtensions
    {
        public static T WithChildren<T>(this T panel, params UIElement[] children) where T : Panel
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        public static T WithDock<T>(this T element, Dock dock) where T : UIElement
        {
            DockPanel.SetDock(element, dock);
            return element;
        }
    }
}
