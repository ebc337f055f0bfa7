/*
 * View model behind the HUD menu, exposing two toggles that write through to global HUD state, the
 * game-type profile switch dialog, and a command that lists recent notable hands from the menu's
 * table. The constructor snapshots the current popup and lock settings, so the toggles start from
 * the global state, and later changes made elsewhere are not read back. The command asks the hands
 * provider for the table's last hands and keeps only those IsHandWorthShowing accepts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Model;

namespace ZenreVex.Hud
{
    public class HudMenuViewModel : ObservableObject
    {
        private bool _isPopupsDisabled;
        private bool _isHudLocked;
        private SwitchGametypeProfileDialogViewModel<HudProfile> _switchDialog;

        public HudMenuViewModel(GameTypeOption gameType, int hudProfileId, ISwitchProfileDialogObserver switchProfileDialogObserver, nint tableHwnd)
        {
            TableHwnd = tableHwnd;
            _isPopupsDisabled = HudManager.IsPopupsDisabled;
            _isHudLocked = ConfigHudGeneral.I.IsHudLocked;
            SwitchDialog = new SwitchGametypeProfileDialogViewModel<HudProfile>(gameType, hudProfileId, switchProfileDialogObserver, ConfigGameTypes.I.PreviousGameTypesInHud);
        }
        
        public nint TableHwnd { get; set; }
        public bool IsPopupsDisabled 
        { 
            get { return _isPopupsDisabled; }
            set
            {
                _isPopupsDisabled = value;
                HudManager.IsPopupsDisabled = value;
                RaisePropertyChanged("IsPopupsDisabled");
            }
        }
      
        public bool IsHudLocked
        {
            get { return _isHudLocked; }
            set
            {
                // Unlike the popup toggle, the lock setting is saved to the config right away.
                _isHudLocked = value;
                ConfigHudGeneral.I.IsHudLocked = value;
                ConfigHudGeneral.I.Save();
                RaisePropertyChanged("IsHudLocked");
            }
        }

        public SwitchGametypeProfileDialogViewModel<HudProfile> SwitchDialog
        {
            get { return _switchDialog; }
            set
            {
                _switchDialog = value;
                RaisePropertyChanged("SwitchDialog");
            }
        }
        
        public ICommand ShowLastHandsCommand
        {
            get
            {
                // A new RelayCommand is built on each read; its can-execute side returns false
                // when the provider has no list for the table and true when any hand qualifies.
                return new RelayCommand(
                    () =>
                    {
                        // Shows at most the first 50 qualifying hands, each built from the hero's
                        // view, in a window capped at 500 units high and opened near the mouse.
                        var window = new HandListWindow(Workflow.Get<IHandsOnTableProvider>()
                            .GetLastHandsOnTable(TableHwnd)
                            .Where(IsHandWorthShowing)
                            .Take(50)
                            .Select(x => HandViewProps.Create(x).Player(x.Heroname).Build())
                            .ToList())
                        { MaxHeight = 500 };

                        window.SetOpenInCenterMouse().Show();
                    },
                    () =>
                    {
                        var list = Workflow.Get<IHandsOnTableProvider>()
                            .GetLastHandsOnTable(TableHwnd);

                        if (list == null)
                            return false;
                        return list
                            .Any(IsHandWorthShowing);
                    });
            }
        }

        private bool IsHandWorthShowing(Hand hand)
        {
            if (hand.HasShowDown)
                return true;

            var hasAction = false;

            foreach (var actionInHand in hand.GetAllActions())
            {
                // The size test runs before the big blind skip, so any action whose amount over
                // the big blind exceeds 4 qualifies the hand; otherwise two actions besides the
                // big blind post are needed. A big blind post then one fold gives false, while a
                // small blind post then a fold gives true.
                if (actionInHand.Amount / hand.BBAmount > 4)
                    return true;

                if (actionInHand.Type == Poker.ActionTypes.PostBB)
                    continue;

                if (hasAction)
                    return true;

                hasAction = true;
            }

            return false;
        }
    }
}
