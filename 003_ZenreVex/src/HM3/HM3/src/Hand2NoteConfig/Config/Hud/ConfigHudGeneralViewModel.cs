/*
 * Mirrors the general HUD settings of a ConfigHudGeneral model as bindable properties for an
 * editing view. SetModel copies each setting into the properties, whose setters store the value
 * and raise a change notification by name. GetModel writes the settings back into the caller's
 * model and returns that same instance. Values pass through unchanged in both directions except
 * the two stat gaps, which are raised to minimums only on write-back. AvailableMinScaleRatios
 * takes no part in either copy.
 */
namespace ZenreVex.Config
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;

  using Common;


  public partial class ConfigHudGeneralViewModel : ConfigViewModelBase<ConfigHudGeneral>
  {
    /// <summary>
    /// Choices for the minimum scale ratio; neither SetModel nor GetModel reads or writes it, so it
    /// is filled only through its own setter.
    /// </summary>
    private List<double> availableMinScaleRatios;
    private double       hudAreaGapX;
    private double       hudAreaGapY;

    private bool hideHudIfFolded;
    private bool isHudLocked;

    private bool   customGapBetweenStats;
    private double gapBetweenStatsX;
    private double gapBetweenStatsY;
    private bool   hideHudIfHeroFolded;
    private bool   enableHudScaling;
    private bool   enableHudBasedOnConvertedHh;
    private bool   updateHudOnlyOnHerosAction;
    private double minScaleRatio;
    private bool   showLastShowdown;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(ConfigHudGeneral model)
    {
      // Values are copied without clamping, so a stored gap below the minimums enforced by
      // GetModel appears in the view as it is. Each assignment raises its own change notification,
      // one per setting.
      this.HudAreaGapX = model.HudAreaGapX;
      this.HudAreaGapY = model.HudAreaGapY;

      this.HideHudIfFolded = model.HideHudIfFolded;
      this.IsHudLocked     = model.IsHudLocked;

      this.GapBetweenStatsX = model.GapBetweenStatsX;
      this.GapBetweenStatsY = model.GapBetweenStatsY;

      // The flag is set after both gap values, so a handler reacting to its notification already
      // sees the loaded gaps.
      this.CustomGapBetweenStats = model.CustomGapBetweenStats;
      this.HideHudIfHeroFolded   = model.HideHudIfHeroFolded;
      this.EnableHudScaling      = model.EnableHudScaling;

      this.EnableHudBasedOnConvertedHh = model.EnableHudBasedOnConvertedHh;

      this.UpdateHudOnlyOnHerosAction = model.UpdateHudOnlyOnHerosAction;

      // The model calls this setting MinHudScaleRatio, while the view model exposes it as
      // MinScaleRatio.
      this.MinScaleRatio = model.MinHudScaleRatio;

      this.ShowLastShowdown = model.ShowLastShowdown;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override ConfigHudGeneral GetModel(ConfigHudGeneral model)
    {
      // Fills the model passed in and returns that same object rather than a new one, so the
      // caller's instance is changed in place.
      model.HudAreaGapX = this.HudAreaGapX;
      model.HudAreaGapY = this.HudAreaGapY;

      model.HideHudIfFolded = this.HideHudIfFolded;
      model.IsHudLocked     = this.IsHudLocked;

      model.CustomGapBetweenStats = this.CustomGapBetweenStats;

      // Gaps are floored only on the way out: X below 1.0 and Y below 3.0 are raised. For example,
      // X 0.5 is stored as 1.0, Y 2 as 3.0, and X 4 stays 4. The view model's own fields keep the
      // smaller values until SetModel reloads them. If the value is NaN, Math.Max returns NaN and
      // it is stored as is.
      model.GapBetweenStatsX = Math.Max(this.GapBetweenStatsX, 1.0);
      model.GapBetweenStatsY = Math.Max(this.GapBetweenStatsY, 3.0);

      model.HideHudIfHeroFolded = this.HideHudIfHeroFolded;
      model.EnableHudScaling    = this.EnableHudScaling;

      model.EnableHudBasedOnConvertedHh = this.EnableHudBasedOnConvertedHh;

      model.UpdateHudOnlyOnHerosAction = this.UpdateHudOnlyOnHerosAction;

      model.MinHudScaleRatio = this.MinScaleRatio;

      model.ShowLastShowdown = this.ShowLastShowdown;

      return model;
    }

    public List<double> AvailableMinScaleRatios
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.availableMinScaleRatios;
      }

      // Unlike the other setters, this one raises no change notification, so a view that is
      // already bound sees a replaced list only when it reads the property again.
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.availableMinScaleRatios = value;
      }
    }

    public double HudAreaGapX
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.hudAreaGapX;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.hudAreaGapX = value;
        // The string must match the property name exactly for bindings to refresh. Notification
        // fires on every assignment, even when the value is unchanged.
        this.RaisePropertyChanged("HudAreaGapX");
      }
    }

    public double HudAreaGapY
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.hudAreaGapY;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.hudAreaGapY = value;
        this.RaisePropertyChanged("HudAreaGapY");
      }
    }

    public bool HideHudIfFolded
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.hideHudIfFolded;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.hideHudIfFolded = value;
        this.RaisePropertyChanged("HideHudIfFolded");
      }
    }

    public bool IsHudLocked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.isHudLocked;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.isHudLocked = value;
        this.RaisePropertyChanged("IsHudLocked");
      }
    }

    public bool CustomGapBetweenStats
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.customGapBetweenStats;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.customGapBetweenStats = value;
        this.RaisePropertyChanged("CustomGapBetweenStats");
      }
    }

    /// <summary>
    /// Kept exactly as entered with no lower bound; the floor of 1.0 applies only when GetModel
    /// copies it into the model.
    /// </summary>
    public double GapBetweenStatsX
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.gapBetweenStatsX;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.gapBetweenStatsX = value;
        this.RaisePropertyChanged("GapBetweenStatsX");
      }
    }

    /// <summary>
    /// Likewise unbounded here; the floor of 3.0 is applied only in GetModel.
    /// </summary>
    public double GapBetweenStatsY
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.gapBetweenStatsY;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.gapBetweenStatsY = value;
        this.RaisePropertyChanged("GapBetweenStatsY");
      }
    }

    public bool HideHudIfHeroFolded
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.hideHudIfHeroFolded;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.hideHudIfHeroFolded = value;
        this.RaisePropertyChanged("HideHudIfHeroFolded");
      }
    }

    public bool EnableHudScaling
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.enableHudScaling;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.enableHudScaling = value;
        this.RaisePropertyChanged("EnableHudScaling");
      }
    }

    public bool EnableHudBasedOnConvertedHh
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.enableHudBasedOnConvertedHh;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.enableHudBasedOnConvertedHh = value;
        this.RaisePropertyChanged("EnableHudBasedOnConvertedHh");
      }
    }

    public bool UpdateHudOnlyOnHerosAction
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.updateHudOnlyOnHerosAction;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.updateHudOnlyOnHerosAction = value;
        this.RaisePropertyChanged("UpdateHudOnlyOnHerosAction");
      }
    }

    /// <summary>
    /// Nothing checks that this value is one of AvailableMinScaleRatios; it is copied to and from
    /// the model unchanged.
    /// </summary>
    public double MinScaleRatio
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.minScaleRatio;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.minScaleRatio = value;
        this.RaisePropertyChanged("MinScaleRatio");
      }
    }

    public bool ShowLastShowdown
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.showLastShowdown;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.showLastShowdown = value;
        this.RaisePropertyChanged("ShowLastShowdown");
      }
    }
  }
}
