/*
 * Templated WPF control for a list-picking dialog that turns mouse and key input into closing its
 * parent window. After the template is applied, it listens for double-clicks on two template list
 * boxes and for key presses on itself. Enter and double-click set a dialog result that is true
 * only when SelectedEntity is non-null. Escape clears SelectedEntity before closing. Up and Down
 * arrows are passed to the DataContext when it implements IKeyUpDownObserver, so moving the
 * selection is left to the view model.
 */
using System.Windows;
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.PopupHudEditor;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public class SearchInListDialogView : Control
    {
        /// <summary>
        /// SelectedEntity is what the close paths read to choose the dialog result, and Escape
        /// resets it to null.
        /// </summary>
        public static readonly DependencyProperty SelectedEntityProperty = DependencyProperty.Register("SelectedEntity", typeof(object), typeof(SearchInListDialogView), new PropertyMetadata());
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(SearchInListDialogView), new PropertyMetadata());

        public object SelectedEntity
        {
            get => this.GetValue(SelectedEntityProperty);
            set => this.SetValue(SelectedEntityProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)this.GetValue(ItemTemplateProperty);
            set => this.SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// The lookup runs on every access, so this returns null before the template is applied or
        /// when the template has no part with this name.
        /// </summary>
        private ListBox ListBox => this.GetTemplateChild("PART_ListBox") as ListBox;

        private ListBox SearchListBox => this.GetTemplateChild("PART_SearchResults") as ListBox;

        public override void OnApplyTemplate()
        {
            // Passing true makes the handler run even when the list box or its items have already
            // marked the mouse-down as handled, so double-clicks still arrive here.
            ListBox.AddHandler(MouseLeftButtonDownEvent, new RoutedEventHandler(this.HandleMouseLeftButtonDown), true);
            SearchListBox.AddHandler(MouseLeftButtonDownEvent, new RoutedEventHandler(this.HandleMouseLeftButtonDown), true);
            // The handler is registered with handledEventsToo on the control itself, so keys
            // already handled by inner elements such as the list boxes still reach HandleKeyDown.
            this.AddHandler(KeyDownEvent, new RoutedEventHandler(this.HandleKeyDown), true);
        }

        private void HandleKeyDown(object sender, RoutedEventArgs e)
        {
            KeyEventArgs keyEventArgs = e as KeyEventArgs;
            switch(keyEventArgs.Key)
            {
                case Key.Escape:
                    this.SelectedEntity = null;
                    this.CloseWindow();
                    break;
                case Key.Return:
                    // For example, Enter with nothing selected sets the result to false and still
                    // closes the window.
                    DialogService.SetDialogResult(this.FindParentWindow(), new bool?(this.SelectedEntity != null));
                    this.CloseWindow();
                    break;
                case Key.Down:
                    if(this.DataContext is IKeyUpDownObserver)
                    {
                        (this.DataContext as IKeyUpDownObserver).OnKeyArrowDownDown();
                    }

                    break;
                case Key.Up:
                    if(this.DataContext is IKeyUpDownObserver)
                    {
                        (this.DataContext as IKeyUpDownObserver).OnKeyArrowUpDown();
                    }

                    break;
            }
        }

        private void HandleMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Only the second press of a double-click closes the dialog; single clicks fall
            // through and leave selection to the ListBox.
            if((e as MouseButtonEventArgs).ClickCount == 2)
            {
                DialogService.SetDialogResult(this.FindParentWindow(), new bool?(this.SelectedEntity != null));
                this.CloseWindow();
            }
        }

        private void CloseWindow()
        {
            // The null-conditional call means nothing happens when the control has no parent
            // window.
            this.FindParentWindow()?.Close();
        }
    }
}
