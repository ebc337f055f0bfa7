/*
 * Opens MultiEntityEditorWindow editors for an entity, wrapping it in a MultiEntityEditorViewModel
 * built with the stored view-model factory. ShowEditor opens a non-modal window near the mouse;
 * ShowEditorDialog opens a modal, topmost one, closes it when the view model raises DialogSuccess,
 * and returns the view model's DialogResult.
 */
using System;
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    public class MultiEntityEditorService<T, TViewModel> : IMultiEntityEditorService<T>        
        where T : MultiEntity
        where TViewModel : ViewModelBase<T>        
    {
        public MultiEntityEditorService(Func<T, TViewModel> viewModelConstructor)
        {
            _viewModelConstructor = viewModelConstructor;
        }

        public void ShowEditor(int entityId)
        {
            // The id is resolved through the GetEntity extension before the entity overload runs.
            ShowEditor(entityId.GetEntity<T>());
        }

        public void ShowEditor(T entity)
        {
            var viewModel = new MultiEntityEditorViewModel<T, TViewModel>(entity, _viewModelConstructor);

            var wnd = new MultiEntityEditorWindow<T>
            {
                Style = (Style)Application.Current.FindResource("MultiEntityEditorWindowStyle"),
                DataContext = viewModel
            };
            WindowPositionHelper.SetOpenNearMouseToFitMonitor(wnd, true);

            // Activation waits for Loaded so the window takes focus once it has loaded.
            wnd.Loaded += (s, e) => wnd.Activate();
            wnd.Show();
        }
        
        public T ShowEditorDialog(T entityToEdit)
        {
            var viewModel = new MultiEntityEditorViewModel<T, TViewModel>(entityToEdit, _viewModelConstructor);
            
            var wnd = new MultiEntityEditorWindow<T>
            {
                Style = (Style)Application.Current.FindResource("MultiEntityEditorWindowStyle"),
                DataContext = viewModel,
                Topmost = true
            };
            WindowPositionHelper.SetOpenNearMouseToFitMonitor(wnd, true);
            
            // ShowDialog blocks until the window closes, and this handler closes it on success;
            // DialogResult is read afterwards however the window was closed.
            viewModel.DialogSuccess += wnd.Close;
            wnd.ShowDialog();

            return viewModel.DialogResult;
        }

        private readonly Func<T, TViewModel> _viewModelConstructor;
    }
}
