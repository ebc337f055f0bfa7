/*
 * Turns a bound HandViewProps value into a new HandView control, and a null value into null. It
 * also declares small data holders that pair a hand or a hand id with its filter group and view
 * context.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.DataView.Controls;
using ZenreVex.Model;

namespace ZenreVex.DataView.HandList
{
    public class HandViewPropsToHandViewConverter : MarkupConverter
    {
        public bool DisplayDatePlayed { get; set; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null value of another type makes this cast throw; only null reaches the null
            // result.
            HandViewProps hand = (HandViewProps)value;
            if (hand != null)
            {
                return new HandView(hand);
            }

            return null;
        }
    }
    public partial class HandIdGrouped
    {
        public int HandId;
        public FilterGroup Group;
    }

    public class HandGroupedListItem
    {
        public ZenreVex.ParseAndProcess.Hand Hand { get; set; }
        public string Heroname { get; set; }
        public FilterGroup Group { get; set; }
        public HandViewContext Context { get; set; }
    }
}
