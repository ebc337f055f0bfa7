/*
 * Keeps, for each table window handle, a list of that table's hands, and answers whether a table
 * has hands and what they are. Only hands with the hero are kept, and only while the auto-import
 * worker is started. A missing handle is resolved through the table finder, and the hand is
 * dropped if none is found.
 */
using System;
using System.Collections.Generic;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
	public partial class HandsOnTableProvider: IHandsOnTableProvider
	{
		private readonly Dictionary<IntPtr, List<Hand>> handsOnTable = new Dictionary<IntPtr, List<Hand>>();
		private readonly object locker = new object();
		private IFindTable table;

		/// <summary>
		/// The finder is fetched from Workflow on first use, not at construction.
		/// </summary>
		private IFindTable Table => table ?? (table = Workflow.Get<IFindTable>());
		
		public List<Hand> GetLastHandsOnTable(IntPtr tableHwnd)
		{
			lock (locker)
			{
				return handsOnTable.GetValue(tableHwnd);
			}
		}

		public bool HasHandsOnTable(IntPtr tableHwnd)
		{
			lock (locker)
			{
				return handsOnTable.ContainsKey(tableHwnd);
			}
		}

		private void ProcessNewHand(Hand hand)
		{
			if (!hand.HasHero) return;
			lock (locker)
			{
				if (!AutoImportWorker.IsStarted) return;
				if (hand.TableHwnd == IntPtr.Zero)
					hand.TableHwnd = Table.FindTable(hand);
				if (hand.TableHwnd == IntPtr.Zero) return;
				// Each new hand is inserted at index 0, so the newest hand comes first.
				handsOnTable.AddOrInsertToList(hand.TableHwnd, 0, hand);
			}
		}
	}
}
