/*
 * Shows a view model in a modal WPF window and returns its result only when the view model signals
 * success. ShowOkCancelDialog wraps the caller's view model and view in OK/Cancel types and then
 * calls ShowDialog. ShowDialog builds the window and wires the view model's cancel and success
 * events to a DialogResult attached property on that window. After the window closes, it reads
 * that property to choose between the view model's result and null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using System.Runtime.CompilerServices;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class DialogService
    {
        /// <summary>
        /// Nullable flag attached to the dialog window. It stays null unless one of the view
        /// model's events sets it, so closing the window any other way counts as no result.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty 
            = DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogService), new PropertyMetadata(null));

        /// <summary>
        /// Gets dialog result from dependency object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? GetDialogResult(DependencyObject obj)
        {
            return (bool?) obj.GetValue(DialogResultProperty);
        }

        /// <summary>
        /// Sets dialog result in dependency object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDialogResult(DependencyObject obj, bool? value)
        {
            obj.SetValue(DialogResultProperty, value);
        }

        /// <summary>
        /// Shows an OK/Cancel dialog box
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ShowOkCancelDialog<T>(ViewModelBase<T> vm, FrameworkElement view = null, Action<Window> applyWndStyle = null) where T : class
        {
            var okCancelDialogViewModel = new OkCancelDialogViewModel<T>(vm);

            // With no view supplied, a ContentControl holding the inner view model stands in, so
            // its look comes from whatever data template the resources define for that type.
            var defaultView = view ?? (new ContentControl { Content = vm });

            var okCancelDialogView = new OkCancelDialogView(defaultView);
            return ShowDialog(okCancelDialogViewModel, okCancelDialogView, applyWndStyle);
        }

        /// <summary>
        /// Shows a dialog box with defined viewmodel and view
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ShowDialog<T>(IDialogViewModel<T> viewModel, FrameworkElement view, Action<Window> applyWndStyle = null) where T : class
        {
            if (view == null && (viewModel is OkCancelDialogViewModel<T>))
            {
                view = new OkCancelDialogView(new ContentControl {Content = viewModel});
            }
            // An existing DataContext is kept, so a view that is already bound is not rebound to
            // the dialog view model.
            if (view.DataContext == null)
            {
                view.DataContext = viewModel;
            }

            var wnd = new Window
            {
                Content = view,
                Style = (Style)Application.Current.FindResource("WindowDialogStyle"),
                ShowInTaskbar = false,
                Topmost = true
            }.SetOpenInCenterMouse().ToMoveWindowByLeftMouse(true);

            // This runs after the default style and placement helpers, so the caller's changes
            // win.
            if (applyWndStyle != null)
            {
                applyWndStyle(wnd);
            }
            
            //Closing dialog with Cancel result 
            viewModel.DialogCanceled += () =>
            {
                SetDialogResult(wnd, false);
                wnd.Close();
            };
            //Closing dialog with OK result 
            viewModel.DialogSuccess += () =>
            {
                SetDialogResult(wnd, true);
                wnd.Close();
            };
      
            //Showing dialog
            wnd.ShowDialog();
     
            // Window.ShowDialog blocks, so the window is closed by this point. Only a stored true
            // returns the view model's result. False, or null (for example a window closed from
            // its title bar), gives null.
            bool? dialogResultInner = GetDialogResult(wnd);
            if (dialogResultInner.HasValue && dialogResultInner.Value)
            {
                return viewModel.DialogResult;
            }
            return null;
        }
    }
}
