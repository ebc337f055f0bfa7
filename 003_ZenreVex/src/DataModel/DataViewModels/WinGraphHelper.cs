/*
 * Turns a list of per-hand results into win-graph points, grid lines and a session summary.
 * GetWinGraphViewData makes one pass over the hands, building running totals, the lowest and
 * highest running amount, reduced points and per-table play time. A second pass adds the points up
 * again into coordinates between 0 and 1. GetStep and GetSmallStep pick round step sizes, which
 * pad the amount range and space the lines from GetHandsGridLines and GetAmountGridLines. The
 * GetTitle overloads format the axis labels, and any exception in the main method is logged and
 * gives empty view data and an empty summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public class WinGraphHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WinGraphViewData GetWinGraphViewData(List<ReportHandData> handGraphDatas, WinGraphOptions options, out WinGraphSummary summary, int maxPointsCount = 1000)
		{
			try
			{
				int nHands = handGraphDatas.Count;
				// This can be 0 for small inputs, but it is only read when nHands exceeds twice
				// maxPointsCount. It is then at least 2, so the modulo below never divides by
				// zero.
				int stepByRows = nHands / maxPointsCount;
				List<WinGraphVector> points = new List<WinGraphVector>();
				WinGraphVector smallStepPoint = new WinGraphVector();
				WinGraphVector prevValue = new WinGraphVector();
				// Both bounds start at 0, so the amount range always includes the zero line even
				// if the running total stays on one side of it.
				double minGraphValue = 0;
				double maxGraphValue = 0;

				summary = new WinGraphSummary { HandsCount = nHands, AmountUnits = options.AmountUnits };

				if (nHands == 0) return new WinGraphViewData();

				Dictionary<string, LastData> tnmData = new Dictionary<string, LastData>();

				for (int n = 0; n < handGraphDatas.Count; n++)
				{
					ReportHandData handData = handGraphDatas[n];
					WinGraphVector value = new WinGraphVector() + handData;
					prevValue += value;

					// The bounds track the running total after each hand, not single-hand results,
					// because the graph plots the running total.
					double currentMin = prevValue.MinAmount(options);
					double currentMax = prevValue.MaxAmount(options);

					if (currentMax > maxGraphValue) maxGraphValue = currentMax;
					if (currentMin < minGraphValue) minGraphValue = currentMin;

					// For example, 2500 hands with the default 1000 gives stepByRows 2. A bucket
					// is flushed at n = 2, 4, … and at the last hand, so the first bucket holds
					// hands 0–2. At or below 2000 hands, every hand becomes its own point.
					if (nHands > maxPointsCount * 2)
					{
						smallStepPoint += value;
						if(n != 0 && n%stepByRows == 0 || n == handGraphDatas.Count - 1)
						{
							points.Add(smallStepPoint);
							smallStepPoint = new WinGraphVector();
						}
					}
					else
						points.Add(value);

					// Play time is kept per table mask, counting only gaps shorter than
					// MaxHandInterval. Longer gaps are treated as breaks, and the first hand at a
					// table only sets the date.
					if (tnmData.TryGetValue(handData.TableNameMask, out LastData lastData))
					{
						TimeSpan timeDelta = handData.Date - lastData.LastHandDate;
						if (timeDelta < HandsFlowHelper.MaxHandInterval)
							lastData.BalancedTime += timeDelta;
						lastData.LastHandDate = handData.Date;
					}
					else
					{
						tnmData.Add(handData.TableNameMask, new LastData { LastHandDate = handData.Date });
					}
					//First hand TimePlayed should be 0
					if (n > 0)
					{
						// This gap is measured between neighbouring hands in the list regardless
						// of table, so overlapping tables add to TimePlayed only once.
						TimeSpan timeDelta = handData.Date - handGraphDatas[n-1].Date;
						if(timeDelta < HandsFlowHelper.MaxHandInterval)
							summary.TimePlayed += timeDelta;
					}
				}

				summary.DateStarts = handGraphDatas.First().Date;
				summary.DateEnds = handGraphDatas.Last().Date;
				summary.NetWon = prevValue.AmountWonInUnits(options.AmountUnits);
				summary.EvNetWon = prevValue.AllInEvInUnits(options.AmountUnits);
				summary.HandsPerHour = (int?)(summary.TimePlayed.Ticks > 0 
					? Math.Round((double)nHands / summary.TimePlayed.TotalHours) 
					: (nHands == 1 ? 1 : 0));
				// Summed per-table time divided by wall time gives the average number of tables.
				// For example, two tables played over the same hour give 2h / 1h = 2.0. With no
				// measured time, the value is 1 for a single hand and 0 otherwise.
				summary.TablesCountAverage = summary.TimePlayed.Ticks > 0
					? (double?)((double)tnmData.Values.Sum(x => x.BalancedTime.Ticks) / summary.TimePlayed.Ticks).Rounded(1)
					: (nHands == 1 ? 1 : 0);
				summary.WinRateBb100 = Math.Round((double)prevValue.AmountWonInBB / nHands * 100, 2);

				if (!smallStepPoint.Equals(new WinGraphVector()))
					points.Add(smallStepPoint);

				Range amountRange = new Range(minGraphValue, maxGraphValue);
				var width = amountRange.Width;
				int step = GetSmallStep((int)width);
				if(step == 0)
					step = 100;
				// Both ends are pushed two small steps outward after truncation toward zero. For
				// example, min -350 and max 1200 give width 1550, big step 200 and small step 40.
				// Right becomes (30+2)*40 = 1280 and Left becomes (-8-2)*40 = -400.
				amountRange.Right = (((int)(amountRange.Right / step)) + 2) * step;
				amountRange.Left = (((int)(amountRange.Left / step)) - 2) * step;
				width = amountRange.Width;
				var multX = 1.0/nHands;
				var multY = 1.0/width;
				// The first point sets every series to Right/width, which is what the loop's
				// expression gives for a zero total divided by width. The curve therefore starts
				// on the zero line.
				var winGraphViewData = new WinGraphViewData
				{
					VerticalGridLines = GetHandsGridLines(nHands),
					HorizontalGridLines = GetAmountGridLines((int)amountRange.Left, (int)amountRange.Right, options.AmountUnits),
					WinGraphPoints = new List<WinGraphPoint> { new WinGraphPoint { AmountWon = amountRange.Right / width, AmountWonWithoutSd = amountRange.Right / width, AmountWonAtSd = amountRange.Right / width, AllinEv = amountRange.Right / width } },
					AmountRange = amountRange,
					HandsCount = nHands
				};
				// prevValue is reused as the running total for the second pass over the reduced
				// points.
				prevValue = new WinGraphVector();

				if (options.AmountUnits == AmountUnits.BigBlind)
					foreach (WinGraphVector smallStep in points)
					{
						prevValue += smallStep;
						// width + Left - value equals Right - value, so with multY = 1/width the
						// top of the range maps to 0 and the bottom to 1. X is the running hand
						// count, passed with multX = 1/nHands.
						winGraphViewData.WinGraphPoints.Add((new WinGraphPoint
						{
							X = prevValue.HandsCount,
							AmountWon = width + (amountRange.Left - prevValue.AmountWonInBB),
							AmountWonAtSd = width + (amountRange.Left - prevValue.AmountWonAtSDInBB),
							AmountWonWithoutSd = width + (amountRange.Left - prevValue.AmountWonWithoutSDInBB),
							AllinEv = width + (amountRange.Left - prevValue.AllinEVInBB)
						}).Scale(multX, multY));
					}
				else
					foreach (WinGraphVector smallStep in points)
					{
						prevValue += smallStep;
						winGraphViewData.WinGraphPoints.Add((new WinGraphPoint
						{
							X = prevValue.HandsCount,
							AmountWon = width + (amountRange.Left - WinGraphVector.ToUnits(prevValue.AmountWon, options.AmountUnits)),
							AmountWonAtSd = width + (amountRange.Left - WinGraphVector.ToUnits(prevValue.AmountWonAtSD, options.AmountUnits)),
							AmountWonWithoutSd = width + (amountRange.Left - WinGraphVector.ToUnits(prevValue.AmountWonWithoutSD, options.AmountUnits)),
							AllinEv = width + (amountRange.Left - WinGraphVector.ToUnits(prevValue.AllinEV, options.AmountUnits))
						}).Scale(multX, multY));
					}

				return winGraphViewData;
			}
			catch (Exception e)
			{
				LogSessions.Main.LogExceptionUnique("in WinGraphHelpe.GetWinGraphViewData", e);
			}
			// The out parameter must be assigned again here, because the exception may have
			// happened before or after the first assignment.
			summary = new WinGraphSummary();
			return new WinGraphViewData();
		}
		/// <summary>
		/// Holds, per table mask, the date of that table's last hand seen and the play time added
		/// up at that table.
		/// </summary>
		private class LastData
		{
			public DateTime LastHandDate;
			public TimeSpan BalancedTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<GraphGridLineData> GetHandsGridLines(int handsCount)
		{
			var step = GetStep(handsCount);
			List<GraphGridLineData> result = new List<GraphGridLineData>();
			int count = handsCount / step;
			for (int i = 0; i <= count; i++)
			{
				// For example, 2500 hands give step 500 and lines at 0, 500, …, 2500. The untitled
				// line at offset 1 is added in every case.
				result.Add(new GraphGridLineData { Offset = (double)i * step / handsCount, Title = (i * step).ToStringWithComma() });
			}
			result.Add(new GraphGridLineData { Offset = 1 });
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<GraphGridLineData> GetAmountGridLines(int minAmount, int maxAmount, AmountUnits amountUnits)
		{
			int height = maxAmount - minAmount;
			int bigStep = GetStep(height);
			int smallStep = GetSmallStep(height);

			if (height == 0) throw new InvalidOperationException($"{nameof(height)} can't be null. {nameof(maxAmount)}={maxAmount}, {nameof(minAmount)}={minAmount}");
			if (bigStep == 0) throw new InvalidOperationException($"{nameof(bigStep)} can't be null. {nameof(maxAmount)}={maxAmount}, {nameof(minAmount)}={minAmount}");
			if (smallStep == 0) throw new InvalidOperationException($"{nameof(smallStep)} can't be null. {nameof(maxAmount)}={maxAmount}, {nameof(minAmount)}={minAmount}");

			var result = new List<GraphGridLineData>();
			// This is the offset of the zero line measured from the top. For example, -400..1280
			// gives height 1680 and offset 1280/1680 ≈ 0.76.
			var step = maxAmount / (double)height;
			result.Add(new GraphGridLineData { Offset = step, IsMainAxe = true, Title = getTitle(0) });

			// Positive lines move up from zero in small steps. Only multiples of the big step get
			// highlighted and titled, so with steps 200/40 the titles are 200, 400, … 1200.
			for (int i = 1; i <= maxAmount / smallStep; i++)
			{
				GraphGridLineData gridLine = new GraphGridLineData { Offset = step - (double)i * smallStep / height };
				if (smallStep * i % bigStep == 0)
				{
					gridLine.IsHighlightedAxe = true;
					gridLine.Title = getTitle(i * smallStep);
				}
				result.Add(gridLine);
			}

			// Negative lines move down from zero. In C#, -200 % 200 is 0, so negative multiples of
			// the big step are titled too.
			for (int i = -1; i >= minAmount / smallStep; i--)
			{
				GraphGridLineData gridLine = new GraphGridLineData { Offset = step - (double)i * smallStep / height };
				if (smallStep * i % bigStep == 0)
				{
					gridLine.IsHighlightedAxe = true;
					gridLine.Title = getTitle(i * smallStep);
				}
				result.Add(gridLine);
			}

			return result;

			string getTitle(int amount)
			{
				return GetTitle(amount, amountUnits);

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetTitle(int amount, AmountUnits amountUnits)
		{
			string sign = amount < 0 ? "-" : string.Empty;
			amount = Math.Abs(amount);
			// Currency amounts are divided by 100 and rounded to two decimals, while big blinds
			// and chips are shown as the integer. The sign goes before the symbol, so -12345 in
			// USD starts with "-$" followed by 123.45 in comma format.
			switch(amountUnits)
			{
				case AmountUnits.USD:
					return $"{sign}${(amount / 100.0).Rounded(2).ToStringWithComma()}";
				case AmountUnits.GBP:
					return $"{sign}£{(amount / 100.0).Rounded(2).ToStringWithComma()}";
				case AmountUnits.EUR:
					return $"{sign}€{(amount / 100.0).Rounded(2).ToStringWithComma()}";
				case AmountUnits.BigBlind:
					return $"{sign}{amount.ToStringWithComma()}";
				case AmountUnits.Chip:
					return $"{sign}{amount.ToStringWithComma()}";
				default:
					throw new NotImplementedException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTitle(double amount, string units)
		{
			string sign = amount < 0 ? "-" : string.Empty;
			return $"{sign}{units}{Math.Abs(amount).ToStringWithComma()}";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTitle(double amount, string units, int roundTo)
		{
			return GetTitle(amount.Rounded(roundTo), units);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetSmallStep(int maxValue)
		{
			int bigStep = GetStep(maxValue);
			// A step divisible by 5 is split into five minor steps (200 → 40, 50 → 10). Any other
			// step, such as 2 or 1, is kept as it is.
			if (bigStep % 5 != 0) return bigStep;
			return bigStep / 5;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetStep(int maxValue)
		{
			// The step should give about 4 to 10 lines. pow is the largest power of ten not above
			// maxValue, and its tenth, fifth and half are tried in order. For example, 1550 gives
			// range 155–387.5 and picks 200.
			var calculatedRange = new Range(maxValue / 10.0, maxValue / 4.0);
			int pow = (int)Math.Pow(10, (int)Math.Log10(maxValue));
			int withinRangeStep = 
				( new[] { pow / 10, pow/5, pow / 2 })
				.FirstOrDefault(x => calculatedRange.Contains(x, 0));
			if (withinRangeStep != 0) return withinRangeStep;
            
			// If no candidate fits, the search retries with a value about a third larger, and at
			// least one larger. For example, 90 (range 9–22.5, candidates 1, 2, 5) retries with
			// 119 and gets 20.
			return GetStep(Math.Max((int)(maxValue*1.33), maxValue + 1));
		}
	}
}
