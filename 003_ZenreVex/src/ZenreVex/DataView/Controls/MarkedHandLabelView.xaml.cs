using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace ZenreVex.DataView.Controls
{
  /// <summary>
  /// Interaction logic for MarkedHandLabelView.xaml
  /// </summary>
  public partial class MarkedHandLabelView : UserControl
  {
  }
}
