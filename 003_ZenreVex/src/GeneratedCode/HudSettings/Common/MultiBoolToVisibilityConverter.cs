namespace ZenreVex.Common
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Конвертер массива булева значений в видимость
    /// Y - Visible/Hidden
    /// Y = true  если все значения == true
    /// Y = false если хотя одно из значений == false
    /// </summary>
    public class MultiBoolToHiddenConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.All(x => x != DependencyProperty.UnsetValue && x is bool && (bool)x) ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
