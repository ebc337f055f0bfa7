namespace ZenreVex.DataView
{
	using global::Common;
	using ZenreVex.Config;
	using ZenreVex.Database;
	using ZenreVex.Import;
	using ZenreVex.Model;
	using ZenreVex.Poker;

	public partial class NotesIconManualViewModel
	{
		/// <summary>
		/// The player's notes icon: whether there are notes, how many of the player's hands are unchecked and the
		/// colour of the player's marker, kept up to date by the notes, hands and marker events.
		/// </summary>
		public NotesIconManualViewModel(NicknameRoom player, GameTypeOption gameType, StatisticsViewContext context)
		{
			Player = player;
			GameType = gameType;
			this.context = context;
			config = ConfigNotesIcon.I;
			notesProvider = Workflow.Get<PlayerNotesProvider>();
			uncheckedHandsService = Workflow.Get<IUncheckedHandsService>();
			lastHandsProvider = Workflow.Get<ILastHandsProvider>() as LastHandsProvider;

			var notes = notesProvider?.GetNotes(player);
			HasNotes = notes != null && !notes.IsEmptyExceptStatNotes();
			if (uncheckedHandsService != null)
			{
				UpdateUncheckedHands(uncheckedHandsService.GetUncheckedHandsCount(player));
				uncheckedHandsService.UncheckedHandsCountChanged += UncheckedHandsService_UncheckedHandsCountChanged;
			}

			Background = Workflow.Get<IColorMarkersProvider>()?.GetMarker(player, gameType)?.ColorMarker?.Color;

			Workflow.EventAggregator.GetEvent<PlayerNotesSaved>().Subscribe(PlayerNotesSaved_Handler);
			Workflow.EventAggregator.GetEvent<ColorMarkerChanged>().Subscribe(PlayerNotesUpdated_Handler);
		}
	}
}
