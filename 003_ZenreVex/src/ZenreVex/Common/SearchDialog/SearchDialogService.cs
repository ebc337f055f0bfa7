/*
 * Shows a search-in-list dialog over the given items and returns what DialogService.ShowDialog
 * yields, typed as T. Each call builds a fresh DialogService, view model and view with a 12-unit
 * margin on every side, and passes the optional window styling callback through.
 */
namespace ZenreVex.Common.SearchDialog
{
    using System.Collections.Generic;
    using System.Windows;

    using ZenreVex.PopupHudEditor;

    using global::Common;

    public class SearchDialogService<T> where T : class, ISearchableItem
    {
        public static T ShowSearchDialog(string watermark, IEnumerable<T> itemsToSearch, System.Action<Window> applyStyleToWnd = null)
        {
            var customDialogService = new DialogService();

            var result = customDialogService.ShowDialog<T>(new SearchInListDialogViewModel<T>(watermark, itemsToSearch, false), new SearchInListDialogView().WithMargin(12, 12, 12, 12), applyStyleToWnd);
            return result;
        }
    }
}
