namespace ZenreVex.DataView
{
	public partial class QuickNoteMenu
	{
		/// <summary>
		/// The menu is built when initialized (OnInitialized), from NoteGroups, Player and Hand set by then,
		/// and rebuilt when its note groups' quick notes are saved.
		/// </summary>
		public QuickNoteMenu()
		{
			global::Common.Workflow.EventAggregator.GetEvent<QuickNotesChanged>().Subscribe(OnQuickNotesChanged);
		}
	}
}
