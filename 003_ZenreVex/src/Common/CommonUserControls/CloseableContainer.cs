/*
 * A content control carrying a Title string and a CloseCommand, both dependency properties so
 * templates and bindings can supply them; a mouse-down handler runs the close command with a null
 * parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZenreVex.Common;

namespace ZenreVex.Common
{
    public class CloseableContainer : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(CloseableContainer), new PropertyMetadata());

        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(CloseableContainer), new PropertyMetadata());

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public String Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// CloseCommand has no default value, so it must be bound before this fires; CanExecute is
        /// not consulted first.
        /// </summary>
        void CloseCommandMouseDown(object sender, MouseButtonEventArgs e)
        {
            CloseCommand.Execute(null);
        }
    }
}
