/*
 * Holds a filter cell's title and the callback that clears a given report filter's value, both
 * supplied at construction.
 */
using Common;

namespace ZenreVex.DataView
{
    public class ReportFilterCellViewModel : ObservableObject
    {
        public string Title { get; set; }

        public System.Action<ReportFilter> ClearValueAction;

        public ReportFilterCellViewModel(string title, System.Action<ReportFilter> clearValueAction)
        {
               Title = title;
            ClearValueAction = clearValueAction;
        }

    }
}
