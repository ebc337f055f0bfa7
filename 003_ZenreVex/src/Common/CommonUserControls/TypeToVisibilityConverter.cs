/*
 * Converts a bound value to Visible when its runtime type is exactly Type or, with IncludeSubtypes
 * set, derives from it; null and other types yield Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    public class TypeToVisibilityConverter : MarkupConverter
    {
        private Type type;
        private bool includeSubtypes;
        public Type Type { get => type; set => type = value; }
        public bool IncludeSubtypes { get => includeSubtypes; set => includeSubtypes = value; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With Type set to base class B and a value of derived class D, the result is
            // Collapsed unless IncludeSubtypes is true; IsSubclassOf never matches interfaces.
            return (value != null && (value.GetType() == type || (IncludeSubtypes && value.GetType().IsSubclassOf(type)))) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
