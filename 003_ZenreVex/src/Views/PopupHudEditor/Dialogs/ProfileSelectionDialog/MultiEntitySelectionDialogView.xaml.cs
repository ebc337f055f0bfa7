/*
 * Code-behind for a selection control whose toggle button opens a popup that holds a second toggle
 * button; these handlers keep both buttons and the popup's open state in step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Common;
using ZenreVex.Common;
using ObteTia;
using RelayCommand = Common.RelayCommand;

namespace ZenreVex.PopupHudEditor
{
    public class InnerMenu : MenuBase
    {
        #region Ctor

        public InnerMenu()
        {
        }

        #endregion
    }

    public partial class MultiEntitySelectionDialogView : UserControl
    {
        #region Public methods

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Gives the name box inside the popup the rendered width of the outer name box.
            tbProfileNameInMenu.Width = tbProfileName.ActualWidth;
            Popup.IsOpen = true;
            ToggleButtonInMenu.IsChecked = true;
        }

        private void ToggleButtonInMenu_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton.IsChecked = false;
            Popup.IsOpen = false;
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Popup_OnClosed(object sender, EventArgs e)
        {
            // Closing the popup by any route unchecks the outer button, so the next click checks
            // it again and reopens the popup.
            ToggleButton.IsChecked = false;
        }

        private void rootPopupBorder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Popup.IsOpen = false;
        }

        /// <inheritdoc />
        public MultiEntitySelectionDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
