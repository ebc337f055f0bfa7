using System.Windows.Controls;

namespace ZenreVex.Config {
  public partial class ConfigHudGeneralView : UserControl {
  }
}
