using System.Windows.Controls;

namespace ZenreVex.Config
{
  /// <summary>
  ///   Interaction logic for ConfigAutoImportView.xaml
  /// </summary>
  public partial class ConfigAutoImportView : UserControl
  {
  }
}
