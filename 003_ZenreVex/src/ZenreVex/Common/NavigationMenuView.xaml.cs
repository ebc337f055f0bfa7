/*
 * Binds function keys to navigation commands. Once the control is loaded, it subscribes to its
 * parent window's PreviewKeyDown. Each mapped key (F3 through F8 and F12) then runs the matching
 * command on the view model held in DataContext.
 */
namespace ZenreVex.Common
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using global::Common;

    /// <summary>
    /// Interaction logic for NavigationMenuView.xaml
    /// </summary>
    public partial class NavigationMenuView : UserControl
    {
        public NavigationMenuView()
        {
            this.InitializeComponent();

            // Hooked in Loaded rather than here, because the parent window can only be reached
            // once the control sits in the visual tree.
            this.Loaded += this.OnViewLoaded;
        }

        /// <summary>
        /// DataContext must be a NavigationMenuViewModel before a mapped key is pressed; otherwise
        /// the cast or the member access throws.
        /// </summary>
        private NavigationMenuViewModel ViewModel => (NavigationMenuViewModel)this.DataContext;

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control re-enters the tree, so unhooking keeps
            // the window handler from being attached twice.
            this.Loaded -= this.OnViewLoaded;

            var parentWindow = this.FindParentWindow();
            parentWindow.PreviewKeyDown += this.OnMainWindowKeyDown;
        }

        private void OnMainWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Unmapped keys fall through with no action, and e.Handled is never set, so every key
            // keeps routing to the focused element.
            switch (e.Key)
            {
                case Key.F3:
                    this.ViewModel.OpenReportsCommand.Execute(null);
                    break;
                case Key.F12:
                    this.ViewModel.OpenConfigurationEditorCommand.Execute(null);
                    break;
                case Key.F4:
                    this.ViewModel.OpenSessionsCommand.Execute(null);
                    break;
                case Key.F5:
                    this.ViewModel.OpenHudEditorCommand.Execute(null);
                    break;
                case Key.F6:
                    this.ViewModel.OpenPopupEditorCommand.Execute(null);
                    break;
                case Key.F7:
                    this.ViewModel.OpenFiltersEditorCommand.Execute(null);
                    break;
                case Key.F8:
                    this.ViewModel.OpenMarkedHandsCommand.Execute(null);
                    break;
            }
        }
    }
}
