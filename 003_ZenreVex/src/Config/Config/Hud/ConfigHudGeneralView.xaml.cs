using System.Windows.Controls;

namespace ZenreVex.Config {
  public class ConfigHudGeneralView : UserControl {
  }
}
