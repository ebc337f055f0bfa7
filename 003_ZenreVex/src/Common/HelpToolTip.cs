/*
 * Declares an empty WPF control that only provides the HelpToolTip type.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class HelpToolTip : Control
    {
        public HelpToolTip()
        {
        }
    }
}
