using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Hud.Replayer;

namespace ZenreVex.Replayer
{
    public class ReplayerProfileToNameConverter : MarkupConverter
    {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((ReplayerProfile)value).RootDir.Remove("\\");
        }
    }
}
