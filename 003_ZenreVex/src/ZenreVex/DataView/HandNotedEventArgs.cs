using System;

namespace ZenreVex.DataView 
{
	/// <summary>Args for EventIAggregator HandNoted. Using in popup stat to notes</summary>
	public class HandNotedEventArgs
	{
		/// <summary>
		/// Plain public fields; nothing here checks the guid, group id or text.
		/// </summary>
		public Guid TagGuid;
		public int NoteGroupId;
		public string NoteText;
	}
}
