/*
 * Multi-value converter that does the same build as StatisticsViewDataContainer. values[0] is the
 * data and values[1] the context, and it returns null if either is missing or of another type.
 * With no popup profile it returns a notice, otherwise a MainPopupLogical visual tree. Converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenreVex.DataView
{
    public class StatisticsViewDataConveter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            StatisticsViewData data = null;
            if (values[0] != null)
                data = values[0] as StatisticsViewData;

            var context = values[1] as StatisticsViewContext;
            if (data == null || context == null)
                return null;
            if (context.PopupProfile == null)
                return "No Popup Profile";
            var logical = new MainPopupLogical(data, context, context.PopupProfile);
            return ManualTreeHelper.BuildVisualTree(null, logical, null);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
