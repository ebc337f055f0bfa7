/*
 * Opens a modal OK/Cancel dialog for mass cloning and returns the dialog's result object. One view
 * model, built from the given filter ids and a fresh result, backs the outer frame, and its
 * Content backs the inner clone view.
 */
using System.Collections.Generic;
using System.Windows;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class MassCloneDialogService : IMassCloneDialogService
    {
        public MassCloneDialogResult ShowDialog(List<int> filters)
        {
            var viewModel = new MassCloneDialogWindowViewModel(filters, new MassCloneDialogResult());

            return new DialogService().ShowDialog<MassCloneDialogResult>(viewModel, new OkCancelDialogView()
            {
                DataContext = viewModel,
                Content = new MassCloneDialogView()
                {
                    DataContext = viewModel.Content
                },
                MaxHeight = 780
            });
        }
    }
}
