/*
 * Bindable name and edit-mode flag for one database entry. Its ToString shows the name with an
 * optional size.
 */
using ZenreVex.Database;

namespace ZenreVex.Config  {
  public partial class DatabaseViewModel : global::Common.ObservableObject {
    public string Name {
      get { return name; }
      set { name = value; RaisePropertyChanged("Name"); }
    }
    private string name;


    public bool IsInEditMode {
      get { return isInEditMode; }
      set { isInEditMode = value; RaisePropertyChanged("IsInEditMode"); }
    }
    private bool isInEditMode;

    /// <summary>
    /// only for ui
    /// </summary>
    public string SizeString { get; set; }
    /// <summary>
    /// With Name "main": SizeString "2 MB" gives "main (2 MB)", null gives "main", and an empty
    /// string gives "main ()".
    /// </summary>
    public override string ToString() {
      if (SizeString == null)
        return Name;
      return $"{Name} ({SizeString})";
    }
  }
}
