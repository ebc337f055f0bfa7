using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace ZenreVex.Loading.ClosedBeta
{
  /// <summary>
  /// Interaction logic for BetaSerialWindow.xaml
  /// </summary>
  public class BetaSerialWindow : Window
  {
  }
}
