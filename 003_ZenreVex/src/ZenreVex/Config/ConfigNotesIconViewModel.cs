namespace ZenreVex.Config
{
  using System;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Mirrors the notes icon settings of a ConfigNotesIcon. SetModel copies the showdown flag and
  /// the minimum pot size into notifying properties, and GetModel writes both back into the model
  /// passed in and returns that same object.
  /// </summary>
  public class ConfigNotesIconViewModel : ConfigViewModelBase<ConfigNotesIcon>
  {
    private bool   toShowOnlyWithShowdown;
    private double minPotSizeToShowInBB;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConfigNotesIconViewModel(ConfigNotesIcon model, bool setModel = true, Object parent = null) : base(model, setModel, parent)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(ConfigNotesIcon model)
    {
      this.ToShowOnlyWithShowdown = model.ToShowOnlyWithShowdown;

      this.MinPotSizeToShowInBB = model.MinPotSizeToShowInBB;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override ConfigNotesIcon GetModel(ConfigNotesIcon model)
    {
      model.ToShowOnlyWithShowdown = this.ToShowOnlyWithShowdown;

      model.MinPotSizeToShowInBB = this.MinPotSizeToShowInBB;

      return model;
    }

    public bool ToShowOnlyWithShowdown
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.toShowOnlyWithShowdown;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.toShowOnlyWithShowdown = value;
        this.RaisePropertyChanged("ToShowOnlyWithShowdown");
      }
    }

    /// <summary>
    /// The setter stores the value as given, with no range check, so zero or negative values pass
    /// through to the model unchanged.
    /// </summary>
    public double MinPotSizeToShowInBB
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.minPotSizeToShowInBB;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.minPotSizeToShowInBB = value;
        this.RaisePropertyChanged("MinPotSizeToShowInBB");
      }
    }
  }
}
