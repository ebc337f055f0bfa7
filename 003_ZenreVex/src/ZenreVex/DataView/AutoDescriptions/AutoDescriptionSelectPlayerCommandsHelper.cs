/*
 * Extension that wraps any UIElement in an AutoDescriptionORContainer, collapsed unless isExpanded
 * is passed as true.
 */
using System.Windows;

namespace ZenreVex.DataView.AutoDescriptions
{
    public static class AutoDescriptionExtensions
    {
        public static AutoDescriptionORContainer PackIntoAutoDescriptionORContainer(this UIElement el, bool isExpanded = false)
        {
            return new AutoDescriptionORContainer
            {
                Content = el,
                IsExpanded = isExpanded
            };
        }
    }
}
