/*
 * Opens the filter editor for a Model.Filter, either modelessly or as a blocking dialog that
 * returns the view model's result. Both paths build a FilterEditorViewModel, bind it as
 * DataContext and position the window before showing it.
 */
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    public class FilterEditorSevice : IMultiEntityEditorService<Model.Filter>
    {
        public void ShowEditor(Model.Filter entity)
        {
            var vm = new FilterEditor.FilterEditorViewModel(entity);
            var wnd = new FilterEditor.FilterEditorWindow()
            {
                DataContext = vm,
            };
            wnd.SetOpenNearMouseToFitMonitor(true);

            // Activating once Loaded fires brings the newly shown modeless window to the
            // foreground.
            wnd.Loaded += (s, e) => wnd.Activate();
            wnd.Show();
        }

        public Model.Filter ShowEditorDialog(Model.Filter filterToEdit)
        {
            FilterEditor.FilterEditorViewModel vm = null;
            FilterEditor.FilterEditorWindow wnd;
            {
                vm = new FilterEditor.FilterEditorViewModel(filterToEdit)
                {
                    IsInDialogMode = true,
                };
                wnd = new FilterEditor.FilterEditorWindow()
                {
                    DataContext = vm,
                    Topmost = true
                };
            }

            wnd.SetOpenNearMouseToFitMonitor(true);

            // DialogSuccess closes the window, which ends the blocking ShowDialog call so
            // DialogResult can then be read.
            vm.DialogSuccess += wnd.Close;
            wnd.ShowDialog();

            return vm.DialogResult;
        }

    }
}
