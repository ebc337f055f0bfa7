namespace ZenreVex.DataView
{
	public partial class QuickNoteMenu
	{
		/// <summary>
		/// The menu is built when initialized (OnInitialized), from NoteGroups, Player and Hand set by then.
		/// </summary>
		public QuickNoteMenu()
		{
		}
	}
}
