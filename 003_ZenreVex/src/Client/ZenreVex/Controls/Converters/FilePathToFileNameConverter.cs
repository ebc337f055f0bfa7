using System;
using System.Globalization;
using Common;

namespace ZenreVex.Common.Controls.Converters
{
    public class FilePathToFileNameConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            return FileHelper.GetJustFileName((string)value);
        }
    }
}
