/*
 * Key-value repository of NoteGroupQuickNotes entries keyed by Guid.
 */
namespace ZenreVex.Model
{
	#region Using Directives

using System;

using global::Common;

using ZenreVex.Common;

#endregion
public class QuickNotesRepository : KeyValueRepository<Guid, NoteGroupQuickNotes>
	{
	}
}
