/*
 * Loads and saves one player's notes as a single file whose name is built from the nickname and
 * the room abbreviation. Loading hands the computed path to SaveLoadObjectProto.TryLoadObject.
 * Saving runs under a lock held by the instance: it deletes any existing file first and writes a
 * new one only when the notes are not empty, so empty notes leave no file behind.
 */
using System.Threading;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class PlayerNotesSaveLoad : IItemLoader<NicknameRoom, PlayerNotes>
    {
        #region Implementation of IItemLoader<NicknameRoom,PlayerNotes>

        public PlayerNotes LoadItem(NicknameRoom player)
        {
            return new SaveLoadObjectProto().TryLoadObject<PlayerNotes>(GetPath(player));
        }

        
        /// <summary>
        /// The lock object belongs to the instance, so only saves made through the same
        /// PlayerNotesSaveLoad instance wait for each other.
        /// </summary>
        private object _lockForNotes = new object();
        /// <summary>
        /// Saves the notes.
        /// </summary>
        /// <param name="notes">The notes.</param>
        public void SaveNotes(PlayerNotes notes)
        {
            bool lockTaken = false;
            object lockForNotes = _lockForNotes;
            // lockTaken becomes true only if the lock is actually acquired, so the finally block
            // releases it only in that case.
            Monitor.Enter(lockForNotes, ref lockTaken);
            try
            {
                // The old file is removed before the empty check, so clearing every note deletes
                // the file instead of leaving the previous notes on disk.
                FileHelper.RemoveIfExists(GetPath(notes.Player));
                if (notes.IsEmpty()) return;
                new SaveLoadObjectProto().SaveObject(GetPath(notes.Player), notes);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(lockForNotes);
            }
        }

        #endregion

        #region Path helpers

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <param name="player">The player.</param>
        public string GetPath(NicknameRoom player)
        {
            // The path is the notes directory, a hard-coded backslash, the file name and the notes
            // extension, in that order.
            return PathsProvider.GetAbsoluteDir<PlayerNotes>() + @"\" + GetFileName(player) +
                   PathsProvider.GetExtension<PlayerNotes>();
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <param name="player">The player.</param>
        public string GetFileName(NicknameRoom player)
        {
            // Nickname and room abbreviation are joined with a comma before restricted characters
            // are replaced, so one nickname in rooms with different abbreviations maps to
            // different files.
            return FileHelper.ReplaceRestrictedCharsInFileName(player.Nickname + "," + player.Room.ToAbbreviation());
        }

        #endregion
    }
}
