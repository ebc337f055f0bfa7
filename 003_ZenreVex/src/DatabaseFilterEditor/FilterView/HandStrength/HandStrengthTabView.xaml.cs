using System.Windows.Controls;

namespace ZenreVex.FilterEditor {
  /// <summary>
  /// Interaction logic for HandStrengthTabView.xaml
  /// </summary>
  public partial class HandStrengthTabView : UserControl {
    public HandStrengthTabView() {
      InitializeComponent();
    }
  }
}
