namespace ZenreVex.DataView
{
	public partial class StatNotesDialogView
	{
		/// <summary>
		/// The player's notes on a stat (its filter), in the stat's popup: Add note writes a new one, the last hands' menu
		/// inserts a hand into the note being written; the notes are saved when the popup closes. Its template (App
		/// resources) holds PART_AddNoteButton, PART_HandsMenu and the notes' list.
		/// </summary>
		public StatNotesDialogView(StatisticsViewData statData, StatisticsViewContext context, int filterId)
		{
			this.statData = statData;
			this.context = context;
			FilterId = filterId;
			StatNotesList = new StatNotesListView(filterId, statData, context);
		}
	}
}
