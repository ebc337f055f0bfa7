/*
 * Initialize registers shared instances with Workflow: the unchecked-hands service under its
 * interface, the others under their own types, with the repository wrapping a new save/load
 * object.
 */
#region

using Common;
using ZenreVex.DataView.Reports;

#endregion

namespace ZenreVex.DataView
{
    public class DataViewModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<IUncheckedHandsService>(new UncheckedHandsService());
            Workflow.RegisterInstance(new FiltersDataChangedEventAggregator());
            Workflow.RegisterInstance(new ReportFilterFileInfoRepository(new ReportFilterSaveLoad()));
            Workflow.RegisterInstance(new ImageCache());
        }
    }
}
