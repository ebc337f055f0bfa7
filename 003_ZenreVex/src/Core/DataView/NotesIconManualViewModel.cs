/*
 * Holds the notes-icon display state for one player: whether notes exist, how many hands are
 * unchecked, a background colour and a marker brush derived from it. Each property setter raises a
 * change notification so bound views refresh. The three handlers accept broadcasts for any player
 * but act only when the player equals Player. ShowLastHands asks the last-hands provider for hands
 * with known cards, and if any come back, has the unchecked-hands service clear this player's
 * list.
 */
namespace ZenreVex.DataView
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Media;
	using Common;
	using global::Common;
	using ZenreVex.Config;
	using ZenreVex.Database;
	using ZenreVex.DataModel;
	using ZenreVex.Import;
	using ZenreVex.Model;
	using ZenreVex.ParseAndProcess;
	using ZenreVex.Poker;

	public partial class NotesIconManualViewModel : ObservableObject
	{
		private StatisticsViewContext context;

		private PlayerNotesProvider notesProvider;

		private IUncheckedHandsService uncheckedHandsService;

		private LastHandsProvider lastHandsProvider;

		public NicknameRoom Player;

		public readonly GameTypeOption GameType;

		private ConfigNotesIcon config;

		private bool hasNotes;

		private bool hasHandsToCheck;

		private int handsToCheckCount;

		private string background;

		private Brush notesMarkerColor;

		public StatisticsViewContext Context
		{
			get => context;
			set => context = value;
		}

		public ConfigNotesIcon Config
		{
			get => config;
			set => config = value;
		}

		public bool HasNotes
		{
			get => hasNotes;
			set
			{
				hasNotes = value;
				RaisePropertyChanged(nameof(HasNotes));
			}
		}

		public bool HasHandsToCheck
		{
			get => hasHandsToCheck;
			set
			{
				hasHandsToCheck = value;
				RaisePropertyChanged(nameof(HasHandsToCheck));
			}
		}

		public int HandsToCheckCount
		{
			get => handsToCheckCount;
			set
			{
				handsToCheckCount = value;
				RaisePropertyChanged(nameof(HandsToCheckCount));
			}
		}

		public string Background
		{
			get => background;
			set
			{
				background = value;
				// The marker brush is recomputed before Background's own notification: a null
				// background falls back to dim gray, and any other value gets the brush
				// ToContrastBrush derives from it.
				NotesMarkerColor = (value != null) ? value.ToContrastBrush() : Brushes.DimGray;
				RaisePropertyChanged(nameof(Background));
			}
		}

		public Brush NotesMarkerColor
		{
			get => notesMarkerColor;
			set
			{
				notesMarkerColor = value;
				RaisePropertyChanged(nameof(NotesMarkerColor));
			}
		}

		private void UpdateUncheckedHands(int count)
		{
			HandsToCheckCount = count;
			// The flag follows the count, so a count of 0 clears it and a count of 3 sets it.
			HasHandsToCheck = count > 0;
		}

		public void ShowLastHands()
		{
			// The hands are only tested for being non-null and non-empty; a null or empty result
			// leaves the unchecked list untouched.
			IEnumerable<Hand> enumerable = lastHandsProvider.GetLastHandsKnownCards(Player, int.MaxValue);
			if (enumerable != null && enumerable.Any())
			{
				uncheckedHandsService.SetAllHandsChecked(Player);
			}
		}

		private void PlayerNotesUpdated_Handler(PlayerColorMarker colorMarker)
		{
			if (colorMarker.Player.Equals(Player))
			{
				Background = colorMarker.ColorMarker.Color;
			}
		}

		private void UncheckedHandsService_UncheckedHandsCountChanged(UncheckedHandsCountChangedEventArgs args)
		{
			if (args.Player.Equals(Player))
			{
				UpdateUncheckedHands(args.UncheckedHandsCount);
			}
		}

		private void PlayerNotesSaved_Handler(PlayerNotes notes)
		{
			// Notes for another player keep HasNotes as it was, though the setter still raises a
			// notification. For this player the flag is true unless IsEmptyExceptStatNotes reports
			// true.
			HasNotes = (notes.Player.Equals(Player) ? (!notes.IsEmptyExceptStatNotes()) : HasNotes);
		}

		public IEnumerable<NoteGroup> GetNoteGroups()
		{
			// Distinctness applies per popup only, because SelectMany concatenates each popup's
			// containers, so the same container can appear more than once across popups.
			return from x in Context.GetPopupsFromProfiles().SelectMany((Popup x) => x.GetAllNotesContainersDistinct())
				select x.NoteGroup;
		}
	}
}
