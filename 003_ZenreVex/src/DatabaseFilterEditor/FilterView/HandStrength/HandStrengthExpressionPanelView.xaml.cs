using System.Windows.Controls;

namespace ZenreVex.FilterEditor {
  /// <summary>
  /// Interaction logic for HandStrengthExpressionPanelView.xaml
  /// </summary>
  public partial class HandStrengthExpressionPanelView : UserControl {
    public HandStrengthExpressionPanelView() {
      InitializeComponent();
    }
  }
}
