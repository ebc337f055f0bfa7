/*
 * Reads poker hand-history files from a directory tree and turns them into parsed hands, either as
 * lightweight parse results or as full Hand objects. The directory methods pick .txt and .xml
 * files, optionally skipping a TempData folder, and pass each file to a per-file reader. Each
 * per-file reader first asks FileHelper whether the file is XML. XML files are split by
 * GetHhFromIpokerFile into one document per game and parsed as IPoker; other files are walked with
 * HhFromFileEnumerator. The iterator methods run lazily, so a file is opened only when the caller
 * enumerates its hands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
	public class HandsFromFilesProvider
	{
		/// <summary>
		/// The observer is told about a file only after all of that file's hands have been yielded,
		/// so it fires only if the caller enumerates past the file's last hand.
		/// </summary>
		public static IEnumerable<HandLightParseResult> GetHandsLightFromDirectory(string dirPath,
			ILightImportObserver iProcessedFileObserver = null)
		{
			foreach (string file in GetHhFiles(dirPath))
			{
				foreach (HandLightParseResult hand in GetHandsLightFromFile(file))
				{
					yield return hand;
				}

				iProcessedFileObserver?.OnFileProcessed(file);
			}
		}

		public static IEnumerable<string> GetHhFiles(string dirPath)
		{
			try
			{
				// A missing directory gives an empty sequence instead of an exception; any other
				// error while listing is logged and also gives an empty list.
				if (!Directory.Exists(dirPath))
			{
				return Enumerable.Empty<string>();
			}
				// EndsWith here is case-sensitive, so a file ending in ".TXT" is not picked up.
				return Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories).Where(x => x.EndsWith(".txt") || x.EndsWith(".xml"));
			}
			catch (Exception e)
			{
				((Gurock.SmartInspect.Session)LogSessions.Import).LogException("in HandsFromFilesProvider.GetHhFiles", e);
				return new List<string>();
			}
		}

		public static IEnumerable<Hand> GetHandsExludingTempData(string dir) => GetHhFilesExcludingTempData(dir).SelectMany(GetHandsFromFile);

		public static IEnumerable<HandLightParseResult> GetHandsLightExludingTempData(string dirPath) => GetHhFilesExcludingTempData(dirPath).SelectMany(GetHandsLightFromFile);

		/// <summary>
		/// The excluded fragment uses backslash separators, so it matches only Windows-style paths.
		/// </summary>
		public static IEnumerable<string> GetHhFilesExcludingTempData(string dirPath) => GetHhFiles(dirPath).Where(x => !x.Contains("\\History\\TempData\\"));

		public static IEnumerable<HandLightParseResult> GetHandsLightFromFile(string file)
		{
			bool isInXmlFormat;
			// If the format check throws, the error is logged and this file yields no hands, and a
			// directory walk goes on with the next file.
			try
			{
				isInXmlFormat = FileHelper.IsInXmlFormat(file);
			}
			catch (Exception e)
			{
				LogSessions.Main.LogExceptionUnique("in GetHandsLightFromFile", e);
				yield break;
			}

			if (isInXmlFormat)
			{
				// Each game chunk is parsed as an IPoker hand, and null results are dropped.
				var handHistories = GetHhFromIpokerFile(file).Select(x => ParseLightHelper.ParseLightOrCatch(new StringBuilder(x), Rooms.IPoker, null)).NotNull();
				foreach (var handHistory in handHistories)
				{
					yield return handHistory;
				}
			}
			else
			{
				// The using block disposes the enumerator even when the caller stops enumerating
				// early.
				using (HhFromFileEnumerator hhFromFileEnumerator = new HhFromFileEnumerator(file))
				{
					while (hhFromFileEnumerator.MoveNext())
					{
						var hand = ParseLightHelper.ParseLightOrCatch(hhFromFileEnumerator.Current, hhFromFileEnumerator.CurrentHhStrokes);
						if (hand != null)
						{
							yield return hand;
						}
					}
				}
			}
		}

		public static IEnumerable<Hand> GetHandsFromDirectory(string dir)
		{
			if (!Directory.Exists(dir))
			{
				return new List<Hand>();
			}

			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(x => x.EndsWith(".xml") || x.EndsWith(".txt")).
				SelectMany(GetHandsFromFile);
		}

		public static IEnumerable<Hand> GetHandsFromFile(string file)
		{
			bool isInXmlFormat;
			try
			{
				isInXmlFormat = FileHelper.IsInXmlFormat(file);
			}
			catch (Exception e)
			{
				LogSessions.Main.LogExceptionUnique("in GetHandsFromFile", e);
				yield break;
			}

			if (isInXmlFormat)
			{
				var handHistories = GetHhFromIpokerFile(file).Select(x => Hand.FromHandHistory(x, null, null, Rooms.IPoker, false)).NotNull();
				foreach (var handHistory in handHistories)
				{
					yield return handHistory;
				}
			}
			else
			{
				using (HhFromFileEnumerator hhFromFileEnumerator = new HhFromFileEnumerator(file))
				{
					while (hhFromFileEnumerator.MoveNext())
					{
						var hand = Hand.FromHandHistory(hhFromFileEnumerator.Current, hhFromFileEnumerator.CurrentHhStrokes);
						if (hand != null)
						{
							yield return hand;
						}
					}
				}
			}
		}

		/// <summary>
		/// Parse errors from FromHandHistoryOrThrow reach the caller, but an error in the format
		/// check is still only logged.
		/// </summary>
		public static IEnumerable<Hand> GetHandsFromFileOrThrow(string file)
		{
			bool isInXmlFormat;
			try
			{
				isInXmlFormat = FileHelper.IsInXmlFormat(file);
			}
			catch (Exception e)
			{
				LogSessions.Main.LogExceptionUnique("in GetHandsFromFile", e);
				yield break;
			}

			if (isInXmlFormat)
			{
				var handHistories = GetHhFromIpokerFile(file).Select(x => Hand.FromHandHistoryOrThrow(x, null, null, Rooms.IPoker, false)).NotNull();
				foreach (var handHistory in handHistories)
				{
					yield return handHistory;
				}
			}
			else
			{
				using (HhFromFileEnumerator hhFromFileEnumerator = new HhFromFileEnumerator(file))
				{
					while (hhFromFileEnumerator.MoveNext())
					{
						var hand = Hand.FromHandHistoryOrThrow(hhFromFileEnumerator.Current, hhFromFileEnumerator.CurrentHhStrokes);
						if (hand != null)
						{
							yield return hand;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike the other per-file readers, this method does not guard the format check, so its
		/// exceptions reach the caller.
		/// </summary>
		public static IEnumerable<HhStrokes> GetHhFromFile(string filePath)
		{
			if (FileHelper.IsInXmlFormat(filePath))
			{
				foreach (string x in GetHhFromIpokerFile(filePath))
				{
					yield return new HhStrokes
					{
						Hh = new StringBuilder(x),
						Strokes = x.GetStrokes()
					};
				}
			}
			else
			{
				using (HhFromFileEnumerator hhFileEnumerator = new HhFromFileEnumerator(filePath))
				{
					foreach (var strokes in hhFileEnumerator.ToHhStrokesEnumeration())
						yield return strokes;
				}
			}
		}

		/// <summary>
		/// The file is opened with FileShare.ReadWrite so that another process can keep it open for
		/// writing. For a file with one general block G and games A and B, the method yields two
		/// root-wrapped documents, G+A and G+B.
		/// </summary>
		public static IEnumerable<string> GetHhFromIpokerFile(string filePath)
		{
			using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var sr = new StreamReader(fs))
			{
				string hh = sr.ReadToEnd().Trim();
				string generalNode = hh.BetweenFirstAndNext("<general>", "</general>");
				// A file without a general block yields nothing.
				if (generalNode != null)
				{
					generalNode = generalNode.PackIntoXmlNode("general");
					int curGameIndex = hh.IndexOf("<game gamecode=", StringComparison.Ordinal);
					while (curGameIndex > 0)
					{
						var indexOfEndGame = hh.IndexOf("</game>", curGameIndex, StringComparison.Ordinal);
						// A final game with no closing tag is dropped.
						if (indexOfEndGame < 0)
						{
							break;
						}
						StringBuilder str = new StringBuilder(generalNode);
						str.Append(hh.Substring(curGameIndex, indexOfEndGame - curGameIndex) + "</game>");
						// The next search starts after the current game, and the loop ends when
						// IndexOf returns -1.
						curGameIndex = hh.IndexOf("<game gamecode=", indexOfEndGame, StringComparison.Ordinal);
						yield return str.ToString().PackIntoRootNode();
					}
				}
			}
		}
	}
}
