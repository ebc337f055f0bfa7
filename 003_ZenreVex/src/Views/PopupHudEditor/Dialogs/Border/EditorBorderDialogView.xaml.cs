/*
 * WPF user control whose visual content comes entirely from its XAML, with no added logic.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class EditorBorderDialogView : UserControl
    {
        #region Ctor

        public EditorBorderDialogView()
        {
            // Loads the XAML-defined element tree; it must run before any child element is used.
            InitializeComponent();
        }

        #endregion
    }
}
