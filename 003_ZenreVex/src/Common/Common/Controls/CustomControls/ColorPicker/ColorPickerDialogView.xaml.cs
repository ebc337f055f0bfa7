using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for ColorPickerDialogView.xaml
    /// </summary>
    public partial class ColorPickerDialogView : UserControl
    {
    }
}
