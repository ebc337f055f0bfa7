/*
 * Opens a search dialog for choosing an entity of a given MultiEntity type and returns what
 * DialogService.ShowDialog yields; both parameterless overloads pass the localized search text
 * plus an ellipsis as the watermark.
 */
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Common
{
    public class SearchMultiEntityDialogService
    {
        public static T ShowSearchDialog<T>(string watermark) where T : MultiEntity
        {
            var vm = new SearchMultiEntityDialogViewModel<T>(watermark, false);

            var dialog = new DialogService().ShowDialog<T>(vm, new OkCancelDialogView(new SearchInListDialogView()),
                x =>
                {
                    // Positions the window near the mouse on a fitting monitor, then limits its
                    // height to 300–700 and fixes its width at 350.
                    global::Common.WindowPositionHelper.SetToOpenNearMouseToFitMonitor(x);
                    x.MinHeight = 300;
                    x.MaxHeight = 700;
                    x.Width = 350;
                });
            return dialog;
        }
        
        public static T ShowSearchDialog<T>() where T : MultiEntity
        {
            return ShowSearchDialog<T>(ZenreVex.Properties.Common.SearchDotted + "...");
        }
        
        /// <summary>
        /// Gives the same result as ShowSearchDialog&lt;Filter&gt;().
        /// </summary>
        public static Filter ShowFilterSearchDialog()
        {
            return ShowSearchDialog<Filter>(ZenreVex.Properties.Common.SearchDotted + "...");
        }
    }
}
