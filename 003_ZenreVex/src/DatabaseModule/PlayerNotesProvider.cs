/*
 * Hands out per-player notes from a cache backed by PlayerNotesSaveLoad and saves edited notes,
 * then publishes PlayerNotesSaved. All three methods take the same lock, so reads, first-time
 * creation and saves are serialized across all players.
 */
using System.Xml.Serialization;
using Common;
using JetBrains.Annotations;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PlayerNotesProvider
    {
        [NotNull]
        private KeyValueCache<NicknameRoom, ZenreVex.DataModel.PlayerNotes> notesDict = new KeyValueCache<NicknameRoom, ZenreVex.DataModel.PlayerNotes>(new PlayerNotesSaveLoad());
        [NotNull]
        private object objLocker = new object();

        public ZenreVex.DataModel.PlayerNotes GetNotes(NicknameRoom player)
        {
            lock (objLocker) 
            {
                ZenreVex.DataModel.PlayerNotes res = notesDict.GetItem(player);
                // On a miss, empty notes tied to this player are cached and returned, so this
                // method never returns null.
                if (res == null)
                {
                    res = new ZenreVex.DataModel.PlayerNotes {Player = player};

                    notesDict.AddToCache(player, res);
                }

                return res;
            }
        }

        public bool HasNotes(NicknameRoom player)
        {
            lock (objLocker)
            {
                return notesDict.GetItem(player) != null;
            }
        }

        public void SaveNotes(ZenreVex.DataModel.PlayerNotes notes)
        {
            // because all players will be locked on single object
            lock (objLocker)
            {
                // Writes through a new PlayerNotesSaveLoad; the cache entry is left as it is, so
                // it stays whatever object the caller got from GetNotes.
                new PlayerNotesSaveLoad().SaveNotes(notes);

                Workflow.EventAggregator.GetEvent<PlayerNotesSaved>().Publish(notes);
            }
        }
    }
}
