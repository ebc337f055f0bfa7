/*
 * Shared view model for named entities that mirrors the name, description and base and lock flags,
 * and offers the name as search text. SetModel fills the properties while IsSettingModel is true.
 * During that time a name change updates the stored entity in the repository without saving it,
 * while later edits to Name both update and save it. GetModel writes back only the name and
 * description.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common.SearchDialog;

namespace ZenreVex.Common {

  public class MultiEntityViewModel<T> : ViewModelBase<T>, ISearchableItem where T : MultiEntity {

    private bool _isBase;
    private bool _isEditingBlocked;
    private string _name;
    private string _description;
    private bool _hitsSearchCriteria;
    private int _searchPriority;
    /// <summary>
    /// True only inside SetModel; it is read by the Name setter to skip the save.
    /// </summary>
    protected bool IsSettingModel;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MultiEntityViewModel(T model) : base(model) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(T model) {
      IsSettingModel = true;
      // A null name becomes "New " plus the entity type's name; a T named Style would give "New
      // Style".
      Name = model.Name ?? ("New " + typeof(T).Name);
      Description = model.Description;
      IsBase = model.IsBase;
      // The flag is cleared before IsEditingBlocked is set, since only the Name setter reads it.
      IsSettingModel = false;
      // Editing is blocked only for a locked entity that is also hidden in the editor or belongs
      // to a pack not purchased.
      IsEditingBlocked = model.IsLocked && (model.IsHiddenInEditor || !LicenseProvider.IsPackPurchased(model.PackId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override T GetModel(T model) {
      model.Name = Name;
      model.Description = Description;
      return model;
    }

    public bool IsBase {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _isBase;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _isBase = value;
      }
    }

    public bool IsEditingBlocked {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _isEditingBlocked;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _isEditingBlocked = value;
      }
    }

    public string Name {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _name;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        T t;
        // The repository copy is touched only when the old and new names are both non-null and
        // differ, and an entity with this model's Id exists. A first assignment, while _name is
        // still null, never reaches the repository.
        if (_name != null && value != null && _name != value && (t = Workflow.Get<Repository<T>>().GetById(Model.Id)) != null) { // check for changes
          t.Name = value;
          if (!IsSettingModel) {
            t.SaveEntity<T>();
          }
        }
        _name = value;
        RaisePropertyChanged("Name");
      }
    }

    public string Description {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _description;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _description = value;
        RaisePropertyChanged("Description");
      }
    }

    public string SearchableText {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return Name;
      }
    }

    public bool HitsSearchCriteria {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _hitsSearchCriteria;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        // PropertyChanged fires only when the value actually changes.
        if(_hitsSearchCriteria != value) {
          _hitsSearchCriteria = value;
          RaisePropertyChanged("HitsSearchCriteria");
        }
      }
    }

    public int SearchPriority {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _searchPriority;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _searchPriority = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      return Name;
    }

  }

}
