/*
 * Estimates playing time and the time-weighted average number of open tables from sequences of
 * hand timestamps, skipping gaps of MinInactiveInterval or more as breaks; GraphGridLineData holds
 * one line that GraphGrid draws.
 */
using Common;
using ZenreVex.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.DataView
{
	public class HandsFlowHelper
	{
		/// <summary>
		/// Gaps of 360 s or more between consecutive hands count as breaks.
		/// </summary>
		public static TimeSpan MinInactiveInterval = TimeSpan.FromSeconds(360);

		/// <summary>
		/// Tables whose last hand is under 240 s old count as open.
		/// </summary>
		public static TimeSpan MaxHandInterval = TimeSpan.FromSeconds(240);

		public static double GetAveragePlayedTables(IEnumerable<ReportHandData> handGraphDatas, out TimeSpan timePlayed)
		{
			var tablesDates = new Dictionary<string, DateTime>();

			timePlayed = TimeSpan.Zero;
			var timeSum = TimeSpan.Zero;

			DateTime? _previosDate = null;

			foreach (var handGraphData in handGraphDatas)
			{
				tablesDates.AddOrSet(handGraphData.TableNameMask, handGraphData.Date);

				if (!_previosDate.HasValue)
				{
					_previosDate = handGraphData.Date;
					continue;
				}

				TimeSpan timeInterval = handGraphData.Date - _previosDate.Value;
				if (timeInterval < MinInactiveInterval)
				{
					timePlayed += timeInterval;

					// A 60 s gap with three open tables adds 180 s, which makes the result a
					// time-weighted table average.
					timeSum += timeInterval.Multiply(Math.Max(1, tablesDates.Values.Count(x => handGraphData.Date - x < MaxHandInterval)));
				}

				_previosDate = handGraphData.Date;
			}

			// With no counted gap (empty input, a single hand or only breaks) the result is 0.
			return timePlayed.Ticks == 0 ? 0 : (double)timeSum.Ticks / timePlayed.Ticks;
		}

		public static TimeSpan GetTimePlayed(IEnumerable<DateTime> dates)
		{
			var timePlayed = TimeSpan.Zero;

			DateTime? _previosDate = null;
			foreach (var date in dates)
			{
				if (!_previosDate.HasValue)
				{
					_previosDate = date;
					continue;
				}

				var timeInterval = date - _previosDate;
				if (timeInterval < MinInactiveInterval)
					timePlayed += timeInterval.Value;

				_previosDate = date;
			}

			return timePlayed;
		}
	}

	public class GraphGridLineData
	{
		public double Offset;

		public string Title;

		public bool IsHighlightedAxe;

		public bool IsMainAxe;

		public bool IsTitleHighlighed;
	}
}
