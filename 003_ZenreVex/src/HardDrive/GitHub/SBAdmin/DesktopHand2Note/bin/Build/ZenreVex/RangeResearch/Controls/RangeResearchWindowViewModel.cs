/*
 * Holds the report tree, the navigation menu and the pool of report view models for the range
 * research window, and raises a change notification whenever any of them is replaced. A selection
 * made elsewhere is mirrored into the pool. The rename and add-report handlers both switch the
 * pool's selected view model into name editing.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
  public partial class RangeResearchWindowViewModel : global::Common.ObservableObject
  {
    private MultiEntityRootFolder<RangeReport> reportsTree;
    public MultiEntityRootFolder<RangeReport> ReportsTree
    {
      get { return reportsTree; }
      set
      {
        reportsTree = value;
        RaisePropertyChanged("ReportsTree");
      }
    }

    private NavigationMenuViewModel navigationMenu;
    public NavigationMenuViewModel NavigationMenu
    {
      get { return navigationMenu; }
      set { navigationMenu = value; RaisePropertyChanged("NavigationMenu"); }
    }

    private ViewModelsPool<RangeReport, RangeReportViewModel> entitiesPool;
    public ViewModelsPool<RangeReport, RangeReportViewModel> EntitiesPool
    {
      get { return entitiesPool; }
      set { entitiesPool = value; RaisePropertyChanged("EntitiesPool"); }
    }

    /// <summary>
    /// Null is skipped, and so is an entity whose view model is already selected, so a repeated
    /// selection does not call SelectModel again; EntitiesPool must be set before this runs.
    /// </summary>
    private void OnSelectedEntityChanged(RangeReport entity)
    {
      if (entity == null || (EntitiesPool.SelectedItem != null && EntitiesPool.SelectedItem.Model == entity))
        return;
      EntitiesPool.SelectModel(entity);
    }

    // Команды
    private void OnRenameCommand(MultiEntityTreeItem<RangeReport> item)
    {
      // This needs a non-null EntitiesPool.SelectedItem; the tree item argument is not read.
      EntitiesPool.SelectedItem.IsNameInEditMode = true;
    }
    private void OnAddReportButton(MultiEntityTreeItem<RangeReport> item)
    {
      EntitiesPool.SelectedItem.IsNameInEditMode = true;
    }
  }
}
