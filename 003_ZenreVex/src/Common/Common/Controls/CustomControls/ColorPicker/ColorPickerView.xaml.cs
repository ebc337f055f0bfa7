/*
 * Code-behind for the color picker control, adding one bool dependency property, IsHighLighted,
 * which defaults to false so XAML can bind or style against it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for ColorPickerView.xaml
    /// </summary>
    public partial class ColorPickerView : UserControl
    {
        /// <summary>
        /// Bindings and styles set the value on the dependency property directly, bypassing the
        /// wrapper below, so logic added to its setter would not run for them.
        /// </summary>
        public static readonly DependencyProperty IsHighLightedProperty = DependencyProperty.Register("IsHighLighted", typeof(Boolean), typeof(ColorPickerView), new PropertyMetadata(false));
        public Boolean IsHighLighted
        {
            get
            {
                return (bool)GetValue(IsHighLightedProperty);
            }
            set
            {
                SetValue(IsHighLightedProperty, value);
            }
        }
    }
}
