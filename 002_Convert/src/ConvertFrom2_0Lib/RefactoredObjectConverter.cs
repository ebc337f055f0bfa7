/*
 * Loads each file in a directory whose name ends with the given extension (optionally including
 * subdirectories) as a T, passes each loaded object to the caller's conversion action, then
 * deletes the file. Per-file failures are logged and counted, and a summary with counts and
 * elapsed time is logged at the end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;

namespace ConvertFrom2_0Lib
{
    public class RefactoredObjectConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ConvertAll<T>(string dir, string extension, Action<T> convertAction,
                                         bool includeSubDirectories = false, ISaveLoadObjectService iSaveLoadObjectService = null)
        {
            // A missing directory returns before any logging, so no summary is written.
            if (!Directory.Exists(dir))
                return;

            Stopwatch sw = Stopwatch.StartNew();
            int errorsCount = 0;
            int notLoadedCount = 0;
            int convertedCount = 0;
            var isaveLoadObjectService = iSaveLoadObjectService ?? new SaveLoadObjectProto();

            // The pattern is "*" plus the extension, so ".xml" becomes "*.xml".
            foreach (var file in Directory.GetFiles(dir, "*" + extension,
                                         includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                try
                {
                    T obj = isaveLoadObjectService.LoadObject<T>(file);

                    if (obj != null)
                    {
                        convertAction(obj);
                        convertedCount++;
                    }

                    else
                    {
                        notLoadedCount++;
                    }

                    // Files that load as null are deleted too; only a file whose load, conversion
                    // or delete throws stays on disk.
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Logger.Main.LogExceptionUnique("in ConvertOldObject of type " + typeof(T), ex, null, Level.Warning);
                    // A failing file doesn't stop the loop; it is counted and the next file is
                    // tried.
                    errorsCount++;
                }
            }

            sw.Stop();
            Logger.Main.LogMessage("Converted {0}. converted ={1}, notLoaded ={2}. errors={3}, time = {4}",
                typeof(T), convertedCount, notLoadedCount, errorsCount, sw.Elapsed);
        }
    }
}
