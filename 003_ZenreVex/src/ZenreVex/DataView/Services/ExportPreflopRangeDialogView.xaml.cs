/*
 * Code-behind for the export preflop range dialog view; its constructor only loads the XAML
 * layout.
 */
using System.Windows.Controls;

namespace ZenreVex.DataView.Services
{
    public partial class ExportPreflopRangeDialogView : UserControl
    {
        public ExportPreflopRangeDialogView()
        {
            InitializeComponent();
        }
    }
}
