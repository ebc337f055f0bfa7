/*
 * Plain data holder for one quick note's text and group.
 */
namespace ZenreVex.Model
{
	public class QuickNote
	{
		public string Text;

		public string DefaultNoteGroup;

		public int NoteGroupId;
	}
}
