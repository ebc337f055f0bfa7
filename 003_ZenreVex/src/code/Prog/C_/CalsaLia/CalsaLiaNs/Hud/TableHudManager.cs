/*
 * Builds and maintains the HUD for one poker table from two inputs: dynamic message sequences,
 * which are parsed into hands by a provider cached per side software, and auto-imported hands.
 * Each hand becomes a HudData that either creates the HUD, replaces it for a new game number or
 * updates it for another action in the same game. _lockObject serializes these paths and guards
 * the last game number, the last message index and the creation flag. Every UI change is
 * marshalled through DispatcherHelper and waited on, so the calling thread blocks until the UI
 * work finishes. Dispose sets a flag that makes later handlers return early, then tears down the
 * view away from the STA thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Entities;
using ZenreVex.Hud.Entities;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ObteTia;
using NullReferenceException = System.NullReferenceException;

namespace ZenreVex.Hud
{
  public partial class TableHudManager : ISwitchProfileDialogObserver, IDisposable
  {
    /// <summary>
    /// Skips renaming the log session on auto-import, and adds the replayer margin and size
    /// adjustment in GetTableClientArea.
    /// </summary>
    public bool IsReplayer;
    public nint TableHwnd { get; set; }

    public Rooms Room { get; set; }
    public bool IsHudCreated;

    public SessionAdvanced Log;

    //lock object
    private readonly object _lockObject = new object();
    /// <summary>
    /// IndexOnTable of the last message that started a new game number; a later new-game message
    /// with a lower index is skipped. It is only set in the new-game branch of HandleDynamicHand.
    /// </summary>
    private int _lastProcessedMessageIndex = 0;

    //storage of last handled gamenumber
    private long _lastGamenumber = 0;
    public FrameworkElement HudView;
    public Grid RootGrid;

    private readonly IRegHelper _regHelper;

    /// <summary>
    /// Tracks the current game number and whether the hero has folded in it; it is consulted before
    /// the hero-action filter and by the visibility predicate.
    /// </summary>
    private readonly TableDynamicHandsFlow _dynamicHandsFlow;
    /// <summary>
    /// Set to true each time CreateHud rejects a hand for exceeding stake limits.
    /// </summary>
    private bool _unsupportedStakesloggedOnce = false;
    /// <summary>
    /// Logical view for the shown hand; it is replaced on create and on each new hand, and updated
    /// in place for actions within the same hand.
    /// </summary>
    private HudViewLogical _handView;

    private TableHudViewManager _tableHudViewManager;

    /// <summary>
    /// Last HudData passed to the view; showdown info and profile or game type switches rebuild
    /// from it.
    /// </summary>
    public HudData CurrentHudData { get; private set; }

    /// <summary>
    /// Flag which is set on first call of hud dispose
    /// </summary>
    private bool _disposed = false;

    /// <summary>
    /// Parses the message with the provider for its side software, runs Process and then passes the
    /// hand to HandleDynamicHand. If Process throws after GetHand returned, the exception is only
    /// logged and the hand is still forwarded; a null hand is logged as an error.
    /// </summary>
    public void HandleDynamicMsg(DynamicMessagesSequence msg)
    {
      if (_disposed)
        return;

      Log.EnterMethod($"TableHudManager.HandleDynamicMsg {msg.IndexString}");
      Stopwatch swForDynamicMsg = Stopwatch.StartNew();
      Hand hand = null;

      try
      {
        hand = GetHandFromMessageProvider(msg.SideSoftware).GetHand(msg);
        hand?.Process(_regHelper);
      }
      catch (Exception ex)
      {
        Log.LogException("Exception in THM.HandleDynamicMsg", ex);
      }

      if (hand != null)
      {
        HandleDynamicHand(hand);
      }
      else
      {
        Log.LogError("hand in null in THM.HandleDynamicMsg");
      }

      swForDynamicMsg.Stop();
      Log.LeaveMethod($"TableHudManager.HandleDynamicMsg {msg.IndexString} {swForDynamicMsg.ElapsedMilliseconds}ms");
    }

    /// <summary>
    /// Applies its filters in order under the lock: hero folded, hero already folded in this game,
    /// flow update, the hero-action-only setting, and hero sitting out. Only then does it choose
    /// between a new game and an action in the current game. All exceptions are logged, not
    /// rethrown.
    /// </summary>
    public void HandleDynamicHand(Hand hand)
    {
      try
      {
        lock (_lockObject)
        {
          if (hand.HeroPlayerByConfig is { IsFolded: true })
          {
            return;
          }

          // Once the flow records the hero's fold for the current game, further messages for that
          // game return here and never reach the flow.
          if (_dynamicHandsFlow.СurrentGamenumber == hand.GameNumber && _dynamicHandsFlow.IsHerosFoldHappened)
            return;

          // The flow is fed before the hero-action filter, so it sees every message that passed
          // the fold checks even when the HUD is not redrawn.
          _dynamicHandsFlow.OnDynamicHandReceived(hand);

          if (ConfigHudGeneral.I.UpdateHudOnlyOnHerosAction)
          {
            // With the setting on, an initial-state hand is shown only if the hero acts first;
            // otherwise it is shown only if the last action's next player to act is the hero.
            if (hand.IsInInitialState && hand.FirstPlayerToAct != hand.HeroPlayerByConfig
              || !hand.IsInInitialState && hand.LastAction?.NextPlayerToAct != hand.HeroPlayerByConfig)
            {
              return;
            }
          }

          if (hand.HeroPlayerSitOuted != null)
          {
            return; // don't process hand where hero is sitout, as hh contains not full info
          }

          // A game number different from the last handled one starts a new hand: the HUD is
          // created or replaced. The same game number updates the existing hand.
          if (_lastGamenumber != hand.GameNumber)
          {
            Log.LogMessage($"Enter THM.HandleDynamicHand.lock for #{hand.DynamicMessage?.IndexOverall}");

            if (_disposed)
            {
              return;
            }
            if (hand.DynamicMessage == null)
              throw new ArgumentException("hand.DynamicMessage is null");
            // Stale-sequence guard: for example, with _lastProcessedMessageIndex at 7, a new-game
            // message with IndexOnTable 5 is skipped.
            if (hand.DynamicMessage.IndexOnTable < _lastProcessedMessageIndex)
            {
              Log.LogWarning($"Skipping messagesSequence because older sequence has been already processed\r\nmsg.IndexOnTable={hand.DynamicMessage.IndexOnTable}\r\n_lastProcessedMessageIndex={_lastProcessedMessageIndex}\r\n{hand.DynamicMessage}");
              return;
            }

            _lastProcessedMessageIndex = hand.DynamicMessage.IndexOnTable;

            HudData hudData = hand.IsInInitialState ? HudDataHelper.GetHudDataOnHandStart(hand, HandSources.Dynamic, hand.HeroPlayer, Log) : HudDataHelper.GetHudDataOnActionInHand(hand, HandSources.Dynamic, hand.HeroPlayer, Log);

            hudData.TableHudManager = this;
            // The first valid hand creates the HUD. If creation was refused (stakes, no window
            // area or a UI failure), IsHudCreated stays false and the next new hand retries.
            if (!IsHudCreated)
            {
              CreateHud(hudData);
            }
            else
            {
              UpdateHudForNewHand(hudData);
            }

            _lastGamenumber = hand.GameNumber;
          }
          else
          {
            // Same game: data is built for an action in the hand, and a null result leaves the HUD
            // unchanged.
            HudData hudData = HudDataHelper.GetHudDataOnActionInHand(hand, HandSources.Dynamic, hand.HeroPlayer, Log);
            if (hudData == null)
            {
              return;
            }
            hudData.TableHudManager = this;

            UpdateHudForHand(hudData);
            _lastGamenumber = hand.GameNumber;
          }
        }
      }
      catch (Exception ex)
      {
        Log.LogException(@"in TableHudManager.HandleDynamicHand", ex);
      }
    }

    /// <summary>
    /// Always builds start-of-hand data and creates or replaces the HUD under the same lock as
    /// dynamic hands. It does not change _lastGamenumber or _lastProcessedMessageIndex.
    /// </summary>
    public void OnHandAutoImported(Hand hand)
    {
      Log.EnterMethod($"TableHudManager.OnHandAutoImported");
      lock (_lockObject)
      {
        // Outside the replayer, the log session takes the table name of the imported hand.
        if (Log.Name != hand.TableName && !string.IsNullOrWhiteSpace(hand.TableName) && !IsReplayer)
        {
          Log.Name = hand.TableName;
        }

        Log.LogMessage($"Entered lock in OnHandAutoImported hand#{hand.GameNumber}");

        if (_disposed)
        {
          Log.LeaveMethod($"TableHudManager.OnHandAutoImported");
          return;
        }

        HudData hudData = HudDataHelper.GetHudDataOnHandStart(hand, HandSources.AutoImport, hand.HeroPlayer, Log);

        if (hudData == null)
        {
          Log.LeaveMethod($"TableHudManager.OnHandAutoImported");
          return;
        }
        hudData.TableHudManager = this;
        if (!IsHudCreated)
        {
          CreateHud(hudData);
        }
        else
        {
          UpdateHudForNewHand(hudData);
        }
      }
      Log.LeaveMethod($"TableHudManager.OnHandAutoImported");
    }

    /// <summary>
    /// Runs without taking _lockObject. It only acts when a view exists, and it stores the info on
    /// CurrentHudData so that UpdateHudForNewHand can carry it into the next data for the same
    /// game.
    /// </summary>
    public void HandleNewShowdownInfo(ShowdownHudInfo info)
    {
      if (info == null)
        throw new ArgumentNullException(nameof(info));

      Log.EnterMethod("TableHudManager.HandleNewShowdownInfo");
      if (_handView != null)
      {
        _handView.HandleShowdownHudInfoChanged(info);

        CurrentHudData.ShowdownHudInfo = info;
        if (_handView.RequiresUpdate)
        {
          UpdateHudForHand(CurrentHudData);
        }
      }
      Log.LeaveMethod("TableHudManager.HandleNewShowdownInfo");
    }

    /// <summary>
    /// Checks licence stake limits first, unless a trial is active or the source is the replayer.
    /// It then needs a window area, builds the logical view and view manager, and creates the
    /// visual HUD on the UI thread, waiting for it.
    /// </summary>
    public void CreateHud(HudData hudData)
    {
      if (hudData.Hand.TableName != null && hudData.Hand.TableName != Log.Name)
      {
        Log.Name = hudData.Hand.TableName;
      }
      Log.EnterMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
      Log.IncCounter("CreateHud calls");
      //for non replayer hud check the licenses
      if (LicenseProvider.TrialInfoAnswer?.TrialInfo(LicenseProvider.Decryptor).IsActive != true &&
          hudData.HandSource != HandSources.Replayer)
      {
        Hand hand = hudData.Hand;

        var licenseInfo = LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(LicenseProvider.Decryptor);
        // With an active, unexpired subscription, amounts are multiplied by 100 and compared with
        // the subscription caps; otherwise the fixed free limits below apply.
        if (licenseInfo != null && licenseInfo.IsActive && licenseInfo.DateEnds > DateTime.Now)
        {
          //active subscription limits
          if (hand.IsTourney && hand.TournamentInfo.BuyIn * 100 > licenseInfo.MaxBuyIn
              || !hand.IsTourney && hand.IsLimit && hand.BBAmount * 100 > licenseInfo.LimCashMaxBb
              || !hand.IsTourney && !hand.IsLimit && hand.BBAmount * 100 > licenseInfo.NlCashMaxBb)
          {
            Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HH.GetStrokes().FirstOrDefault()));
            _unsupportedStakesloggedOnce = true;
            Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
            return;
          }
        }
        else
        {
          // Not active subscription
          if (hand.IsTourney)
          {
            //free version tournament hud can be shown up to $13 buy in
            if (hand.TournamentInfo.BuyIn * 100 > 1300)
            {
              Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HHString));
              _unsupportedStakesloggedOnce = true;
              Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
              return;
            }
          }
          else if (hand.IsLimit)
          {
            //free version limit cash games hud can be shown up to $2 bb
            if (hand.BBAmount * 100 > 200)
            {
              Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HHString));
              _unsupportedStakesloggedOnce = true;
              Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
              return;
            }
          }
          else if (!hand.IsLimit)
          {
            //free version no limit cash games hud can be shown up to $0.25 bb
            if (hand.BBAmount * 100 > 25)
            {
              Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HHString));
              _unsupportedStakesloggedOnce = true;
              Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
              return;
            }
          }
        }
      }

      var tableRect = GetClientArea(hudData);

      // Without a client area, IsHudCreated remains false and nothing is built.
      if (!tableRect.HasValue)
      {
        Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
        return;
      }

      HudTableArea hudTableArea = HudScaleHelper.GetHudTableArea(tableRect.Value);
      _handView = new HudViewLogical(hudData, hudTableArea, this);
      _tableHudViewManager = new TableHudViewManager { HudBaseController = Workflow.Get<global::HudBase.HudBaseController>() };
      CurrentHudData = hudData;

      // The flag is set before the UI work and reset in the catch if view creation fails. Wait
      // makes the caller, which may hold _lockObject, block until the dispatcher finishes.
      IsHudCreated = true;
      DispatcherHelper.Invoke(() =>
      {
        try
        {
          _tableHudViewManager.Create(_handView, hudData, Log);
        }
        catch (Exception ex)
        {
          Log.LogExceptionUnique("Failed to create HDD in  _tableHudViewManager.Create", ex, null, Level.Warning);
          IsHudCreated = false;
        }
      }, DispatcherPriority.Normal).Wait();

      Log.LeaveMethod($"TableHudManager.CreateHud {hudData.Hand.DynamicMessage?.IndexString}");
    }

    /// <summary>
    /// Replaces the logical view with one built from the new data and the current window area. It
    /// does nothing until the HUD has been created.
    /// </summary>
    public void UpdateHudForNewHand(HudData hudData)
    {
      Log.IncCounter("UpdateHudForNewHand calls");
      if (!IsHudCreated)
        return;

      var tableRect = GetClientArea(hudData);

      if (!tableRect.HasValue)
      {
        return;
      }

      HudTableArea hudTableArea = HudScaleHelper.GetHudTableArea(tableRect.Value);

      //Updates ShowdownHudInfo once hero showdown has been detected
      //Should not affect normal action hands
      if (CurrentHudData?.ShowdownHudInfo != null && CurrentHudData.Hand.GameNumber == CurrentHudData.ShowdownHudInfo.Hand.GameNumber &&
          CurrentHudData.Hand.IsDynamic)
      {
        hudData.ShowdownHudInfo = CurrentHudData.ShowdownHudInfo;
      }

      CurrentHudData = hudData;
      _handView = new HudViewLogical(hudData, hudTableArea, this);
      // The visibility predicate is passed as a delegate, so the view manager evaluates it when
      // the UI work runs.
      DispatcherHelper.Invoke(() => _tableHudViewManager.OnNewHandReceived(_handView, hudData, () => IsHandNotFoldedOrShouldBeShownInReplayer(hudData)), DispatcherPriority.Normal).Wait();
    }

    /// <summary>
    /// Updates the existing logical view in place rather than rebuilding it, and does not re-read
    /// the window area.
    /// </summary>
    public void UpdateHudForHand(HudData hudData)
    {
      Log.IncCounter("UpdateHudForHand calls");
      if (!IsHudCreated)
        return;

      _handView.Update(hudData);

      CurrentHudData = hudData;
      DispatcherHelper.Invoke(() => _tableHudViewManager.OnHandUpdate(() => IsHandNotFoldedOrShouldBeShownInReplayer(hudData)), DispatcherPriority.Normal).Wait();
    }

    /// <summary>
    /// Returns true only when every check passes: hero-action-only mode is off, the hand is dynamic
    /// and not the flow's last hand, the hero's last action was not a fold, and the source is not
    /// the replayer.
    /// </summary>
    private bool IsHandNotFoldedOrShouldBeShownInReplayer(HudData hudData)
    {
      if (ConfigHudGeneral.I.UpdateHudOnlyOnHerosAction)
      {
        return false;
      }

      var lastHand = _dynamicHandsFlow.GetLastHand();
      if (lastHand?.GameNumber == hudData.Hand.GameNumber || !hudData.Hand.IsDynamic)
      {
        return false;
      }

      if (hudData.Hand.IsLastActionHerosFold())
      {
        return false;
      }

      return !hudData.HandSource.Equals(HandSources.Replayer);
    }

    /// <summary>
    /// One parser per side software, guarded by its own lock rather than _lockObject.
    /// </summary>
    private readonly Dictionary<SideSoftware, HandFromMessageManager> _handFromMessageProviders = new Dictionary<SideSoftware, HandFromMessageManager>();

    /// <summary>
    /// Lazily creates the provider with factories chosen by Room as it is at that moment, then
    /// reuses it for every later call with that side software.
    /// </summary>
    public HandFromMessageManager GetHandFromMessageProvider(SideSoftware sideSoftware)
    {
      lock (_handFromMessageProviders)
      {
        if (_handFromMessageProviders.ContainsKey(sideSoftware))
        {
          return _handFromMessageProviders[sideSoftware];
        }

        var handFromMessageProvider = new HandFromMessageManager(Room, sideSoftware, HeronameProviderFactory.GetHeronameProvider(Room),
          TableTitleDataHelperFactory.GeTableTitleDataHelper(Room), VerifyTableTitleFactory.GetVerifyTableTitle(Room));
        _handFromMessageProviders.Add(sideSoftware, handFromMessageProvider);

        return handFromMessageProvider;
      }
    }

    /// <summary>
    /// Reads the window client area through the handle in hudData. For replayer sources it removes
    /// the shadow margin and extends the top by -30, then, when a replayer hand is loaded, keeps
    /// Left and Top but takes that hand's replayer width and height.
    /// </summary>
    private Rect? GetClientArea(HudData hudData)
    {
      var tableRect = WinApiHelper.GetClientArea(hudData.TableHwnd);
      if (!tableRect.HasValue)
      {
        // The warning goes to the session named after the table, or to "UnknownTableName" if the
        // hand has none.
        LogSessions.GetSession(hudData.Hand.TableName ?? "UnknownTableName").LogWarning("Can't show hud for table because WinApiHelper.GetWindowArea returned null in TableHudController.CreateHud");
        return null;
      }
      //Position the hud according to Replayer Size type
      //Control should be shown exactly above the risky cards
      //Top margin is chosen to 30px so that it works for default size and small size
      if (hudData.HandSource == HandSources.Replayer)
      {
        tableRect = tableRect.Value.SubsctractMargin(MaterialWindow.ShadowMarginShift).ExtentTop(-30);
        if (hudData.ReplayerViewModel?.CurrentHand != null)
        {
          tableRect = new Rect(
            tableRect.Value.Left,
            tableRect.Value.Top,
            hudData.ReplayerViewModel.CurrentHand.ReplayerSize.Width,
            hudData.ReplayerViewModel.CurrentHand.ReplayerSize.Height);
        }
      }

      return tableRect;
    }

    /// <summary>
    /// Same adjustment as GetClientArea, but it uses TableHwnd, IsReplayer and CurrentHudData
    /// instead of a passed HudData.
    /// </summary>
    public Rect? GetTableClientArea()
    {
      var tableRect = WinApiHelper.GetClientArea(TableHwnd);
      if (!tableRect.HasValue)
      {
        return null;
      }

      if (!IsReplayer)
      {
        return tableRect.Value;
      }

      // Position the hud according to Replayer Size type
      // Hud is shown exactly above the risky cards
      // Margin is chosen to 30px so that it works for default size and small size
      tableRect = tableRect.Value.SubsctractMargin(MaterialWindow.ShadowMarginShift).ExtentTop(-30);

      if (CurrentHudData?.ReplayerViewModel?.CurrentHand != null)
      {
        tableRect = new Rect(tableRect.Value.Left, tableRect.Value.Top, CurrentHudData.ReplayerViewModel.CurrentHand.ReplayerSize.Width, CurrentHudData.ReplayerViewModel.CurrentHand.ReplayerSize.Height);
      }

      return tableRect;
    }

    /// <summary>
    /// Passes the adjusted area through the same scaling helper the HUD uses and returns its
    /// prescaled rectangle, or null when there is no window area.
    /// </summary>
    public Rect? GetTablePrescaleClientArea()
    {
      var clientArea = GetTableClientArea();
      if (!clientArea.HasValue)
      {
        return null;
      }

      return HudScaleHelper.GetHudTableArea(clientArea.Value).PrescaledClientArea;
    }

    /// <summary>
    /// Stores the chosen profile on the game type, sets RequiresProfilesDialog and saves the config
    /// before rebuilding the HUD with that profile.
    /// </summary>
    public void OnProfileSwitched(GameTypeOption gameType, int profileId)
    {
      gameType.HudProfileId = profileId;
      ConfigGameTypes.I.RequiresProfilesDialog = true;
      ConfigGameTypes.I.Save();
      UpdateHud(gameType, profileId);
    }

    /// <summary>
    /// Adds the game type at the front of the recent list only if an equal entry is not already
    /// there, then saves and rebuilds.
    /// </summary>
    public void OnGameTypeSwitched(GameTypeOption gameType, int profileId)
    {
      if (ConfigGameTypes.I.PreviousGameTypesInHud.Any(x => x.Equals(gameType)) == false)
      {
        ConfigGameTypes.I.PreviousGameTypesInHud.InsertAndRefresh(0, gameType);
      }

      ConfigGameTypes.I.Save();
      UpdateHud(gameType, profileId);
    }

    /// <summary>
    /// Rebuilds HudData from the current hand with the same source, seat and replayer model,
    /// choosing start-of-hand or in-hand data to match the current state. It then applies the game
    /// type, profile and popup proxy, and replaces the HUD.
    /// </summary>
    private void UpdateHud(GameTypeOption gameType, int profileId)
    {
      HudData hudData;
      if (CurrentHudData.IsInitialHandState)
      {
        hudData = HudDataHelper.GetHudDataOnHandStart(CurrentHudData.Hand, CurrentHudData.HandSource, CurrentHudData.PlayerOnPrefferedSeat, Log, null, CurrentHudData.ReplayerViewModel);
      }
      else
      {
        hudData = HudDataHelper.GetHudDataOnActionInHand(CurrentHudData.Hand, CurrentHudData.HandSource, CurrentHudData.PlayerOnPrefferedSeat, Log, null, CurrentHudData.ReplayerViewModel);
      }

      if (hudData != null)
      {
        hudData.GameTypeOption = gameType;
        // If the profile lookup returns null, the profile already in the rebuilt data is kept.
        hudData.HudProfile = profileId.GetEntity<HudProfile>() ?? hudData.HudProfile;
        hudData.HudPopupProxy = Workflow.Get<HudProfileProxyProvider>().GetProxy(profileId);
        hudData.TableHudManager = this;
        UpdateHudForNewHand(hudData);
      }
    }

    /// <summary>
    /// The flag is set at once so handlers return early. On an STA thread the rest is rerun on the
    /// thread pool, because it takes _lockObject and waits on dispatcher work while handlers
    /// holding that lock wait on the UI thread, so running it there could block.
    /// </summary>
    public void Dispose()
    {
      _disposed = true;
      if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
      {
        Task.Run(() => Dispose());
        return;
      }
      lock (_lockObject)
      {
        _disposed = true;
        if (Log != null)
        {
          LogSessions.RemoveSession(Log);
        }

        // The null-conditional Wait handles InvokeIfNotSTA returning no task.
        DispatcherHelper.InvokeIfNotSTA(() =>
          {
            _tableHudViewManager?.Dispose();
          }, DispatcherPriority.Normal)
          ?.Wait();
      }
    }
  }
}
