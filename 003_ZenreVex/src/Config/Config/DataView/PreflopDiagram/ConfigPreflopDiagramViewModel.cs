/*
 * Exposes a ConfigPreflopDiagram model as bindable properties for the preflop diagram settings
 * view. SetModel copies the model's four display flags and wraps its raise, call and action-profit
 * range collections in list view models. GetModel writes these values back into the model it is
 * given and returns that same instance. Each property setter stores the value and raises a change
 * notification, even when the value is unchanged.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config {
  public partial class ConfigPreflopDiagramViewModel : ConfigViewModelBase<ConfigPreflopDiagram> {
    private bool _displayAlternativeRangeInHUD;
    private bool _displayAlternativeRangeInPopups;
    private bool _displayAlternativeRangeInStatInfo;
    private bool _separateAlternativeRangeInStatInfo;
    private ListViewModel<ColorRange, ColorRangeViewModel> _raiseColorRanges;
    private ListViewModel<ColorRange, ColorRangeViewModel> _callColorRanges;
    /// <summary>
    /// Not read from or written to the model, so it keeps its value across SetModel calls and is
    /// never persisted by GetModel.
    /// </summary>
    private bool _isPreviewInDoubleMode;
    private PreflopRangeGroupsListViewModel _actionProfitRanges;

    /// <summary>
    /// Must run before GetModel, which calls GetModel on the three list view models created here.
    /// </summary>
    public override void SetModel(ConfigPreflopDiagram model) {
      DisplayAlternativeRangeInHUD = model.DisplayAlternativeRangeInHUD;

      DisplayAlternativeRangeInPopups = model.DisplayAlternativeRangeInPopups;

      DisplayAlternativeRangeInStatInfo = model.DisplayAlternativeRangeInStatInfo;
      SeparateAlternativeRangeInStatInfo = model.SeparateAlternativeRangeInStatInfo;

      // Each color range list gets its own new UndoRedoManager, so raise and call edits keep
      // separate histories, and calling SetModel again discards any earlier history.
      RaiseColorRanges = new ListViewModel<ColorRange, ColorRangeViewModel>(model.RaiseColorRanges, new Common.UndoRedo.Zenmenia.UndoRedoManager(), null);

      CallColorRanges = new ListViewModel<ColorRange, ColorRangeViewModel>(model.CallColorRanges, new Common.UndoRedo.Zenmenia.UndoRedoManager(), null);

      ActionProfitRanges = new PreflopRangeGroupsListViewModel(model.ActionProfitRanges);
    }

    /// <summary>
    /// Mutates the caller's model instead of creating one, so the returned reference is the
    /// argument itself.
    /// </summary>
    public override ConfigPreflopDiagram GetModel(ConfigPreflopDiagram model) {
      model.DisplayAlternativeRangeInHUD = DisplayAlternativeRangeInHUD;

      model.DisplayAlternativeRangeInPopups = DisplayAlternativeRangeInPopups;

      model.DisplayAlternativeRangeInStatInfo = DisplayAlternativeRangeInStatInfo;

      model.SeparateAlternativeRangeInStatInfo = SeparateAlternativeRangeInStatInfo;

      // List edits reach the model only here, when the list view models rebuild the collections
      // from their current items.
      model.RaiseColorRanges = RaiseColorRanges.GetModel();

      model.CallColorRanges = CallColorRanges.GetModel();

      model.ActionProfitRanges = ActionProfitRanges.GetModel();

      return model;
    }

    public bool DisplayAlternativeRangeInHUD {
      get {
        return _displayAlternativeRangeInHUD;
      }
      set {
        _displayAlternativeRangeInHUD = value;
        // The string must match the property name exactly, or bound controls will not refresh.
        RaisePropertyChanged("DisplayAlternativeRangeInHUD");
      }
    }

    public bool DisplayAlternativeRangeInPopups {
      get {
        return _displayAlternativeRangeInPopups;
      }
      set {
        _displayAlternativeRangeInPopups = value;
        RaisePropertyChanged("DisplayAlternativeRangeInPopups");
      }
    }

    public bool DisplayAlternativeRangeInStatInfo {
      get {
        return _displayAlternativeRangeInStatInfo;
      }
      set {
        _displayAlternativeRangeInStatInfo = value;
        RaisePropertyChanged("DisplayAlternativeRangeInStatInfo");
      }
    }

    public bool SeparateAlternativeRangeInStatInfo {
      get {
        return _separateAlternativeRangeInStatInfo;
      }
      set {
        _separateAlternativeRangeInStatInfo = value;
        RaisePropertyChanged("SeparateAlternativeRangeInStatInfo");
      }
    }

    public ListViewModel<ColorRange, ColorRangeViewModel> RaiseColorRanges {
      get {
        return _raiseColorRanges;
      }
      set {
        _raiseColorRanges = value;
        RaisePropertyChanged("RaiseColorRanges");
      }
    }

    public ListViewModel<ColorRange, ColorRangeViewModel> CallColorRanges {
      get {
        return _callColorRanges;
      }
      set {
        _callColorRanges = value;
        RaisePropertyChanged("CallColorRanges");
      }
    }

    public bool IsPreviewInDoubleMode {
      get {
        return _isPreviewInDoubleMode;
      }
      set {
        _isPreviewInDoubleMode = value;
        RaisePropertyChanged("IsPreviewInDoubleMode");
      }
    }

    /// <summary>
    /// SetModel replaces the whole list object, and this notification lets bindings switch to the
    /// new instance.
    /// </summary>
    public PreflopRangeGroupsListViewModel ActionProfitRanges {
      get {
        return _actionProfitRanges;
      }
      set {
        _actionProfitRanges = value;
        RaisePropertyChanged("ActionProfitRanges");
      }
    }
  }
}
