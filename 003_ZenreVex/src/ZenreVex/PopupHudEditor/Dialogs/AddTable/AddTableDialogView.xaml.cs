using Common;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
  /// <summary>
  /// Interaction logic for AddTableDialogView.xaml
  /// </summary>
  public partial class AddTableDialogView : UserControl
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public AddTableDialogView()
    {
      InitializeComponent();
    }
  }
}
