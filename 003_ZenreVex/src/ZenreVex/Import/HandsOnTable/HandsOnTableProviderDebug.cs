/*
 * Returns the hands of one fixed test hand-history file under the working directory for any table
 * handle, and reports every table as having hands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
	public class HandsOnTableProviderDebug : IHandsOnTableProvider
	{
		public List<Hand> GetLastHandsOnTable(IntPtr tableHwnd)
		{
			return HandsFromFilesProvider.GetHandsFromFile(Environment.CurrentDirectory + @"\TestData\TestHandHistory\PokerStars\AutoImport\" + "PS_NL100_EUR_SH_2013_8_3_2x7qlw_17.txt").ToList();
		}

		public bool HasHandsOnTable(IntPtr tableHwnd)
		{
			return true;
		}
	}
}
