/*
 * Holds the filter-maintenance view model for the configuration screen and raises a change
 * notification whenever it is replaced.
 */
using Common;

namespace ZenreVex.Config
{
  public class ConfigMaintainanceViewModel : ObservableObject
  {
    #region Filters

    private FiltersMaintainaceViewModel _filtersMaintainance;
    public FiltersMaintainaceViewModel FiltersMaintainance
    {
      get { return _filtersMaintainance; }
      set
      {
        _filtersMaintainance = value;
        RaisePropertyChanged("FiltersMaintainance");
      }
    }

    #endregion
  }
}
