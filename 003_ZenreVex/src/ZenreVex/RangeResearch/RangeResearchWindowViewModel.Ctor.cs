using ZenreVex.Common;

namespace ZenreVex.RangeResearch
{
  public partial class RangeResearchWindowViewModel
  {
    /// <summary>
    /// The range research window: the tree of the saved reports (a copy kept in sync with the program's tree) and the
    /// editor of the report selected in it; a report just added opens with its name ready to edit.
    /// </summary>
    public RangeResearchWindowViewModel()
    {
      EntitiesPool = new ViewModelsPool<RangeReport, RangeReportViewModel>(x => new RangeReportViewModel(x));
      ReportsTree = TreeHelper.CloneMultiEntityTree<RangeReport>();
      ReportsTree.SelectedEntityChanged += OnSelectedEntityChanged;
      ReportsTree.EntityCreated += OnAddReportButton;
      OnSelectedEntityChanged(ReportsTree.SelectedEntity);
    }
  }
}
