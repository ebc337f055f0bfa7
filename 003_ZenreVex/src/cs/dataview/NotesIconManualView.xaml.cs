/*
 * Builds the two pop-up windows opened from a player's note icon: a notes editor, and a dialog
 * that combines a color-marker picker with the player's recent hands. Both read player, game type,
 * note groups and context from the view model held in DataContext. Each wraps a PopupWindow in a
 * chain of window helpers and returns the result for the caller to show.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.Poker;
using System.Linq;
using Window = System.Windows.Window;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for NotesIconManualView.xaml
    /// </summary>
    public partial class NotesIconManualView
    {
		/// <summary>
		/// Caps how many recent hands are requested. The provider call and LastHandsDialogView both
		/// receive this value.
		/// </summary>
		public const int MaxLastHandsCount = 30;

		/// <summary>
		/// Casts on every access, so a DataContext of another type throws. A null DataContext makes
		/// the builders fail as soon as they read a Vm member.
		/// </summary>
		private NotesIconManualViewModel Vm => (NotesIconManualViewModel)DataContext;

		private Window CreatePlayerNotesWindow()
		{
			var popup = new PopupWindow(5, 5)
			{
				Content = new PlayerNotesView(Vm.Player, Vm.GameType, Vm.GetNoteGroups(), Vm.Context),
				Topmost = true
			};

			// Each helper returns the window to use from then on, so the variable is reassigned at
			// every step.
			Window wnd = popup.ReduceHeightToFitWorkingArea();
			wnd = wnd.ToMoveWindowByLeftMouse(true);
			wnd = wnd.ToPinOnRightClick();
			wnd = wnd.SetPinOnLeftClick();

			// Attached properties enable note saving for this window and tie it to this player and
			// to a helper instance created for it.
			SaveNotesInWindowHelper.SetEnabled(wnd, true);
			SaveNotesInWindowHelper.SetPlayer(wnd, Vm.Player);
			SaveNotesInWindowHelper.SetInstance(wnd, new SaveNotesInWindowHelper(wnd));

			return wnd;
		}

		private Window CreateDialogWindow()
		{
			Workflow.Get<ILastHandsProvider>().GetLastHandsKnownCards(Vm.Player, MaxLastHandsCount);

			var colorMarkerPageView = new ColorMarkerDialogViewModel(Vm.Player, Vm.GameType, Vm.Context);
			var popup = new PopupWindow(5, 5)
			{
				Content = new StackPanel
				{
					Children =
					{
						new ContentControl
						{
							Content = colorMarkerPageView,
							ContentTemplate = (DataTemplate)Application.Current.FindResource("ColorMarkerDialogNoteIconTemplate"),
							HorizontalAlignment = HorizontalAlignment.Left
						},
						new LastHandsDialogView(Vm.Player, MaxLastHandsCount, Vm.GetNoteGroups().ToList())
							.PackedIntoDarkScrollViewer(false)
							.WithMaxHeight(300).WithMargin(0, 8, 0, 0)
					}
				} 
			};

			Window popupWnd = popup.ReduceHeightToFitWorkingArea();
			popupWnd = popupWnd.ToMoveWindowByLeftMouse(true);
			popupWnd = popupWnd.SetPinOnLeftClick();
			popupWnd = popupWnd.ToPinOnMoved(true);
			popupWnd = popupWnd.ToPinOnRightClick();

			// Choosing a color marker closes the dialog. Closing lets the view model react first,
			// and Closed then marks all of the player's hands as checked.
			colorMarkerPageView.ColorMarkerChanged += cm => popupWnd.Close();
			popupWnd.Closing += (s, e) => colorMarkerPageView.OnParentWindowClosing();

			popupWnd.Closed += (s, e) => Workflow.Get<IUncheckedHandsService>().SetAllHandsChecked(Vm.Player);

			popupWnd.Topmost = true;

			popupWnd.ToCloseAfterNote(true);

			return popupWnd;
		}
	}
}
