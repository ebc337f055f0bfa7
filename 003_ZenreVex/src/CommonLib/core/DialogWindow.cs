using System.Windows;
using System.Windows.Controls;
using ObteTia;

namespace Common
{
    /// <summary>
    /// A modal window around a content: the message above it, the OK and Cancel buttons below it (each shown on demand).
    /// OK closes the window with DialogResult true, Cancel (or Esc) with false.
    /// </summary>
    public class DialogWindow : MaterialWindow
    {
        readonly TextBlock messageBlock;
        readonly ContentControl contentHost;
        readonly Button okButton;
        readonly Button cancelButton;

        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            messageBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 10), Visibility = Visibility.Collapsed };
            contentHost = new ContentControl();

            okButton = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Visibility = Visibility.Collapsed };
            okButton.Click += (sender, args) => DialogResult = true;
            cancelButton = new Button { Content = ZenreVex.Properties.Common.Cancel, IsCancel = true, MinWidth = 80, Margin = new Thickness(10, 0, 0, 0), Visibility = Visibility.Collapsed };
            cancelButton.Click += (sender, args) => DialogResult = false;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) }
                .WithChildren(okButton, cancelButton);

            base.Content = new DockPanel { Margin = new Thickness(10), LastChildFill = true }
                .WithChildren(messageBlock.WithDock(Dock.Top), buttons.WithDock(Dock.Bottom), contentHost);
        }

        public bool ShowOk
        {
            get => okButton.Visibility == Visibility.Visible;
            set => okButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool ShowCancel
        {
            get => cancelButton.Visibility == Visibility.Visible;
            set => cancelButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public string Message
        {
            get => messageBlock.Text;
            set
            {
                messageBlock.Text = value;
                messageBlock.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>What the dialog shows between its message and its buttons.</summary>
        public new object Content
        {
            get => contentHost.Content;
            set => contentHost.Content = value;
        }
    }
}
