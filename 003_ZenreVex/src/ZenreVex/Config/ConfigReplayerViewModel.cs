/*
 * Mirrors the replayer settings of a ConfigReplayer as bindable properties: five flags and an
 * auto-play interval in milliseconds. SetModel copies the six model fields in, and GetModel copies
 * the same six back into the given instance and returns it. Each setter raises a change
 * notification using the property name as a literal string.
 */
using Common;

namespace ZenreVex.Config
{
  public class ConfigReplayerViewModel : ConfigViewModelBase<ConfigReplayer>
  {
    public ConfigReplayerViewModel(ConfigReplayer model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
    { }

    /// <summary>
    /// Every assignment here goes through a setter, so loading a model raises six change
    /// notifications.
    /// </summary>
    public override void SetModel(ConfigReplayer model)
    {
        ShowOpponentsCards = model.ShowOpponentsCards;
        ShowBbsInsteadOfAmounts = model.ShowBbsInsteadOfAmounts;
        AutoPlayActionIntervalMs = model.AutoPlayActionIntervalMs;
        ShowHerosCards = model.ShowHerosCards;
        SynscronizeHUDWithRealGame = model.SynscronizeHUDWithRealGame;
        ReplayerAlwaysOnTop = model.ReplayerAlwaysOnTop;
        
    }

    /// <summary>
    /// A new setting needs a line here and in SetModel; otherwise it is shown but never saved, or
    /// saved but never shown.
    /// </summary>
    public override ConfigReplayer GetModel(ConfigReplayer model)
    {
      model.ShowOpponentsCards = ShowOpponentsCards;
      model.ShowBbsInsteadOfAmounts = ShowBbsInsteadOfAmounts;
      model.AutoPlayActionIntervalMs = AutoPlayActionIntervalMs;
      model.ShowHerosCards = ShowHerosCards;
      model.SynscronizeHUDWithRealGame = SynscronizeHUDWithRealGame;
      model.ReplayerAlwaysOnTop = ReplayerAlwaysOnTop;
      return model;
    }

    /// <summary>
    /// The setter has no equality check, so assigning the current value still notifies listeners.
    /// </summary>
    public bool ShowOpponentsCards
    {
        get { return showOpponentsCards; }
        set { showOpponentsCards = value; RaisePropertyChanged("ShowOpponentsCards"); }
    }private bool showOpponentsCards;


    public bool ShowHerosCards
    {
      get { return showHerosCards; }
      set { showHerosCards = value; RaisePropertyChanged("ShowHerosCards"); }
    } private bool showHerosCards;

    public bool ShowBbsInsteadOfAmounts
    {
        get { return showBbsInsteadOfAmounts; }
        set { showBbsInsteadOfAmounts = value; RaisePropertyChanged("ShowBbsInsteadOfAmounts"); }
    } private bool showBbsInsteadOfAmounts;

    /// <summary>
    /// Any int is accepted, including zero or a negative value, and passes to the model unchanged.
    /// </summary>
    public int AutoPlayActionIntervalMs
    {
        get { return autoPlayActionIntervalMs; }
        set { autoPlayActionIntervalMs = value; RaisePropertyChanged("AutoPlayActionIntervalMs"); }
    } private int autoPlayActionIntervalMs;

    /// <summary>
    /// The notification string must match the property name exactly, spelling included, or bound
    /// views will not refresh.
    /// </summary>
    public bool SynscronizeHUDWithRealGame
    {
        get { return synscronizeHUDWithRealGame; }
        set { synscronizeHUDWithRealGame = value; RaisePropertyChanged("SynscronizeHUDWithRealGame"); }
    } private bool synscronizeHUDWithRealGame;

    public bool ReplayerAlwaysOnTop
    {
      get { return replayerAlwaysOnTop; }
      set { replayerAlwaysOnTop = value; RaisePropertyChanged("ReplayerAlwaysOnTop"); }
    } private bool replayerAlwaysOnTop;
  }
}
