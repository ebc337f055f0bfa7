/*
 * Turns a bound ReplayerProfile into display text by passing its RootDir through a Remove call
 * with a backslash argument.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Replayer
{
    public class ReplayerProfileToNameConverter : MarkupConverter
    {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that isn't a ReplayerProfile throws InvalidCastException, and a null value
            // throws NullReferenceException when RootDir is read.
            return ((ReplayerProfile)value).RootDir.Remove("\\");
        }
    }
}
