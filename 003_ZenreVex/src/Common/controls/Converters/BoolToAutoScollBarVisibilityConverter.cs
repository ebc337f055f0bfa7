using System;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Common.Controls.Converters
{
    /// <summary>
    /// When collection is in the process of updating Auto vertical ScrollBarVisibility
    /// is highly possible that corresponding Datagrid will try to make autosize of several columns
    /// and scrolling event will not fire. As the result scrolling will not be monitored and
    /// content will not be downloaded.
    /// </summary>
    public class BoolToAutoScollBarVisibilityConverter : MarkupConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
        }
    }
}
