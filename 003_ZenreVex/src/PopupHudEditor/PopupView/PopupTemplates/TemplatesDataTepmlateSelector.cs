/*
 * Chooses a data template for a template item according to which option type it wraps: font,
 * border or cell background. The three templates are set from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class TemplatesDataTepmlateSelector : DataTemplateSelector
    {

        public DataTemplate FontpOptionsTemplate {get; set;}
        public DataTemplate BorderOptionsTemplate {get; set;}
        public DataTemplate CellBackgroundTemplate {get; set;}

        /// <summary>
        /// Tests exact closed generic types. A null or unrecognized item falls through to the base
        /// selector, which returns null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is TemplateViewModel<FontOptions, FontOptionsViewModel>)
                return FontpOptionsTemplate;
            if (item is TemplateViewModel<BorderOptions, BorderOptionsViewModel>)
                return BorderOptionsTemplate;
            if (item is TemplateViewModel<CellBackground, CellBackgroundViewModel>)
                return CellBackgroundTemplate;

            return base.SelectTemplate(item, container);
        }
    }
}
