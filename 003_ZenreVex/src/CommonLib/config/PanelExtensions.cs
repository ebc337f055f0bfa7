using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// Fluent helpers for building panels in code (as LayoutExtensions): children added in one call, a text block added, the dock side set,
    /// an element packed into a scroll viewer.
    /// </summary>
    public static class PanelExtensions
    {
        public static T WithChildren<T>(this T panel, params UIElement[] children) where T : Panel
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>Adds a text block (with the text, if any) as the panel's last child and returns it.</summary>
        public static TextBlock AddTextBlock(this Panel panel, string text = null)
        {
            var textBlock = new TextBlock { Text = text };
            panel.Children.Add(textBlock);
            return textBlock;
        }

        /// <summary>The element inside a scroll viewer that scrolls vertically when the element is higher than it.</summary>
        public static ScrollViewer PackedIntoScrollViewer(this UIElement el)
        {
            return new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                Content = el
            };
        }

        public static T WithDock<T>(this T element, Dock dock) where T : UIElement
        {
            DockPanel.SetDock(element, dock);
            return element;
        }
    }
}
