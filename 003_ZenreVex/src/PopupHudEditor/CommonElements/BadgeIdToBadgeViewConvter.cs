/*
 * Converts a badge id into something that can be shown. A known badge yields its own view. An
 * unknown id yields a dim gray square the size of a badge, so the layout keeps its shape.
 */
using Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Model;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenreVex.PopupHudEditor
{
    public class BadgeIdToBadgeViewConvter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes directly, so the bound value must be a boxed int. A null or any other type
            // throws here.
            var badge = Common.MultyEntityExtensions.GetEntity<Badge>((int)value);

            if (badge != null)
                return new BadgeViewLogical(badge).GetRootView();
            else
                return new Border()
                {
                    Background = Brushes.DimGray,
                    Width = ConfigDataViewGeneral.I.BadgesSize,
                    Height = ConfigDataViewGeneral.I.BadgesSize
                };
        }
    }
}
