/*
 * Reports an item's position inside an ItemsControl. It finds the container that the control's
 * generator made for the item, then asks the generator for that container's index. Converting back
 * is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenreVex.Common
{
    public class IndexOfConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must pass the control first and the bound item second.
            ItemsControl itemsControl = values[0] as ItemsControl;
            object modelObject = values[1];
            DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromItem(modelObject);
            // A container may not exist yet, for example while the list is still being built.
            // DoNothing keeps the target's current value rather than showing a wrong index.
            if (container == null)
                return Binding.DoNothing;
            return itemsControl.ItemContainerGenerator.IndexFromContainer(container);
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns one DoNothing per target type, so no source is updated.
            return targetTypes.Select(t => Binding.DoNothing).ToArray();
        }
    }
}
