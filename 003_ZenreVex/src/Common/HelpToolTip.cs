using System.Windows;
using System.Windows.Controls;
using Moq;

namespace ZenreVex.Common
{
    public class HelpToolTip : Control
    {
        public HelpToolTip()
        {
        }
    }
}
