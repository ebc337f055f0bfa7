/*
 * Builds the draggable HUD menu view for one table and keeps all matching menus in step when any
 * of them is dragged. A drag on the view becomes a delta relative to the table's prescale client
 * area. If the menu left its parent grid, the delta is pulled back toward the visible area. It is
 * then published as a HudMenuMoved event carrying this instance. Receiving menus skip their own
 * event and apply the relative delta only when their HudDeltaParams match and the replayer setting
 * allows it.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Hud.Helpers;
using ZenreVex.Model;

using MovingHelper = Common.MovingHelper;

namespace ZenreVex.Hud
{
    public partial class HudMenuLogical : FrameworkElementLogical
    {
        private readonly StatisticsViewContext _context;

        public GameTypeOption GameType { get; set; }

        public int HudProfileId { get; set; }
    
        public ISwitchProfileDialogObserver ISwitchProfileDialogObserver { get; set; }

        public HudDeltaParams HudDeltaParams { get; set; }

        public nint TableHwnd { get; set; }

        public bool IsReplayer { get; set; }


        public override FrameworkElement GetRootView()
        {
            // A nearly transparent brush, unlike no background, keeps the whole view hit-testable
            // in WPF, so a drag can start anywhere on it and not only on its child controls.
            var view = new HudMenuView
            {
                DataContext = new HudMenuViewModel(GameType, HudProfileId, ISwitchProfileDialogObserver, TableHwnd),
                Background = "#01000000".ToBrush()
            };

            MovingHelper.SetEnabled(view, true);
            MovingHelper.SetContainerType(view, MovingHelper.ContainerTypes.MovingEventsSender);
            MovingHelper.SetMoveByLeftMouse(view, true);
            MovingHelper.SetSubsribeOnPreviewEvents(view, true);
            MovingHelper.SetAllowCaptureMouse(view, false);
            MovingHelper.SetPublishBoolEventContinuosly(view, true);

            MovingHelper.AddMovedHandler(view, ViewOnMoved);

            return view;
        }

        private void ViewOnMoved(object sender, MovingHelper.MovedEventArgs e)
        {
                FrameworkElement element = (FrameworkElement)sender;
                Rect? moveClientArea = _context.TableHudManager?.GetTablePrescaleClientArea();
                Grid moveParentGrid = element.FindParent<Grid>();

                Point newDelta = e.Delta;
                // With no table area or no parent grid nothing is published, so the drag does not
                // reach other menus.
                if (moveClientArea == null || moveParentGrid == null)
                {
                    return;
                }

                // Expressing the delta relative to the table area lets menus on tables of
                // different sizes shift by the same proportion.
                newDelta = HudMovingHelper.GetDeltaRelativeSize(moveClientArea.Value, e.Delta);

                if (HudMovingHelper.IsOutParentGrid(element))
                    newDelta = newDelta.Shift(HudMovingHelper.ShiftToVisibleArea(element, moveClientArea.Value));


                Workflow.EventAggregator.GetEvent<HudMenuMoved>().Publish(new HudMenuMovedEventArgs
                {
                    HudMenuLogical = this,
                    Delta = newDelta
                });
        }

        private void HudOnOnHudMenuMoved(HudMenuMovedEventArgs e)
        {
            if (e.HudMenuLogical == this)
                return;
           
            HudMenuMoved(e);
        }

        private void HudMenuMoved(HudMenuMovedEventArgs e)
        {
            // Since && binds tighter than ||, the replayer test rejects only when syncing with the
            // real game is off and the two menus differ in replayer status.
            if (!e.HudMenuLogical.HudDeltaParams.Equals(HudDeltaParams) ||
                e.HudMenuLogical == this ||
                !ConfigReplayer.I.SynscronizeHUDWithRealGame && IsReplayer != e.HudMenuLogical.IsReplayer)
                return;

            var clientArea = _context.TableHudManager?.GetTablePrescaleClientArea();

            if (clientArea == null)
                return;

            HudMovingHelper.ShiftByRelativeDelta(RootView, clientArea.Value, e.Delta);
        }
    }
}
