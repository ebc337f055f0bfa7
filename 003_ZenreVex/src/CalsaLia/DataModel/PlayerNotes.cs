/*
 * Holds the notes written about one player and answers emptiness, filter-id and note-group queries
 * with LINQ scans over that list.
 */
using Common;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayerNotes
    {
        [ProtoMember(1)]
        public NicknameRoom Player;

        [ProtoMember(2)]
        public List<Note> Notes = new List<Note>();

        public bool IsEmpty()
        {
            if (Notes.Count == 0)
                return true;

            // A note counts only when its box data exists and is non-empty; notes with null box
            // data are ignored.
            return !Notes.Any(x => x.NoteBoxData != null && !x.NoteBoxData.IsEmpty());
        }

        public bool IsEmptyExceptStatNotes()
        {
            if (Notes.Count == 0)
                return true;

            // Only notes with FilterId 0 count here, so a player whose content sits only in notes
            // with a nonzero filter id reads as empty.
            return !Notes.Any(x => x.NoteBoxData != null && !x.NoteBoxData.IsEmpty() && x.FilterId == 0);
        }

        public HashSet<int> GetFilterIdsWithNotes()
        {
            return Notes.Distinct(x => x.FilterId).ToHashSet();
        }

        public List<Note> GetNotes(Guid noteGroupId)
        {
            return Notes.Where(x => x.NoteGroupId == noteGroupId).ToList();
        }
    }
}
