/*
 * Moves player notes out of *.h2nnote files found anywhere under a Notes folder: each file is
 * loaded into PlayerNotes, saved through PlayerNotesSaveLoad, then deleted.
 */
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using System;
using System.IO;

namespace ConvertFrom2_0Lib
{
    public class NotesConverter
    {
        public static void ConvertAllNotes()
        {
            // The folder is relative to the process's working directory, which may differ from the
            // executable's folder.
            var path = Path.Combine(Environment.CurrentDirectory, "Notes");
            if (!Directory.Exists(path))
            {
                return;
            }
            var files = Directory.GetFiles(path, "*.h2nnote", SearchOption.AllDirectories);

            for (int i = 0; i < files.Length; i++)
            {
                {
                    var notes = new SaveLoadObjectXML().TryLoadObject<PlayerNotes>(files[i]);
                    // A null load leaves the file in place for a later run.
                    if (notes != null)
                    {
                        new PlayerNotesSaveLoad().SaveNotes(notes);
                        // The delete comes after SaveNotes, so an exception while saving keeps the
                        // source file.
                        File.Delete(files[i]);
                    }
                }
            }
        }
    }
}
