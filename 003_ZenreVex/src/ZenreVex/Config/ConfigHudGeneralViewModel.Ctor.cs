namespace ZenreVex.Config
{
  public partial class ConfigHudGeneralViewModel
  {
    public ConfigHudGeneralViewModel(ConfigHudGeneral model, bool setModel = true, object parent = null)
      : base(model, setModel, parent)
    { }
  }
}
