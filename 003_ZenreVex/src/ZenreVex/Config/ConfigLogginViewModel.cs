/*
 * Mirrors the three logging switches of a ConfigLogging model as bindable properties. SetModel
 * copies the model's fields into them, and each setter stores the value and then raises a change
 * notification under its own property name. GetModel writes the current values back. The
 * constructor only forwards its arguments to the generic config view-model base.
 */
using Common;

namespace ZenreVex.Config
{
  public class ConfigLogginViewModel : ConfigViewModelBase<ConfigLogging>
  {
    public ConfigLogginViewModel(ConfigLogging model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
    { }

    public override void SetModel(ConfigLogging model)
    {
      EnableHudLogging = model.EnableHudLogging;
      EnableAutoImportLogging = model.EnableAutoImportLogging;
      EnableDatabaseLogging = model.EnableDatabaseLogging;
    }

    /// <summary>
    /// The caller's instance is filled and returned, not a new object. Edits made through the
    /// properties stay in the backing fields until this runs.
    /// </summary>
    public override ConfigLogging GetModel(ConfigLogging model)
    {
      model.EnableHudLogging = EnableHudLogging;
      model.EnableAutoImportLogging = EnableAutoImportLogging;
      model.EnableDatabaseLogging = EnableDatabaseLogging;
      return model;
    }

    public bool EnableHudLogging
    {
      get { return enableHudLogging; }
      set { enableHudLogging = value; RaisePropertyChanged("EnableHudLogging"); }
    } private bool enableHudLogging;

    public bool EnableAutoImportLogging
    {
      get { return enableAutoImportLogging; }
      set { enableAutoImportLogging = value; RaisePropertyChanged("EnableAutoImportLogging"); }
    } private bool enableAutoImportLogging;

    public bool EnableDatabaseLogging
    {
      get { return enableDatabaseLogging; }
      set { enableDatabaseLogging = value; RaisePropertyChanged("EnableDatabaseLogging"); }
    } private bool enableDatabaseLogging;
  }
}
