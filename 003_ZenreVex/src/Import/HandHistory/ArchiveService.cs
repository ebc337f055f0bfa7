/*
 * Archives hand histories from a directory. Hands read from its files (temp data excluded) go to
 * the save service with the output directory, and then each file that still parses to at least one
 * hand is deleted. The lock runs concurrent calls one after another. If the directory is missing,
 * only the enter and leave log entries are written.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;

namespace ZenreVex.Import
{
	public class ArchiveService
	{
		private readonly object locker = new object();

		public void Archive(string directoryToGetHands, string dirOut)
		{
			lock (locker)
			{
				LogSessions.AutoImport.EnterMethod($"Archive {directoryToGetHands} -> {dirOut}");

				if (Directory.Exists(directoryToGetHands))
				{

					var hands = HandsFromFilesProvider.GetHandsExludingTempData(directoryToGetHands);
					var handsSaved = Workflow.Get<HandsSaveService>().SaveHands(hands, dirOut, CancellationToken.None, true);

					LogSessions.AutoImport.LogMessage($"{handsSaved} hands saved");

					// A file is picked for deletion only if enumerating it yields a first hand,
					// and only that first hand is parsed. Files that yield no hands stay in place.
					var filesArchived = HandsFromFilesProvider.GetHhFilesExcludingTempData(directoryToGetHands).Where(x =>
					{
						using (var reader = HandsFromFilesProvider.GetHandsFromFile(x).GetEnumerator())
						{
							return reader.MoveNext();
						}
					}).ToList();

					LogSessions.AutoImport.LogMessage($"{filesArchived.Count} files archived from {directoryToGetHands} to {dirOut}");

					foreach (var file in filesArchived)
					{
						try
						{
							// A file that can't be deleted is logged and skipped, and the loop
							// goes on.
							File.Delete(file);
						}
						catch (Exception)
						{
							LogSessions.AutoImport.LogMessage($"Can't remove file while archiving: {file}");
						}
					}

				}
				LogSessions.AutoImport.LeaveMethod($"Archive {directoryToGetHands} -> {dirOut}");
			}
		}
	}
}
