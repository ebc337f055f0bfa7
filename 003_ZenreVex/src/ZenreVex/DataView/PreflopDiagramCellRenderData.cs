using System.Collections.Generic;
using System.Linq;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	/// <summary>
	/// What one cell of a preflop diagram draws: its raise and call hands, their colors (by the hands count of the cell
	/// against the diagram's average, through the color ranges of <see cref="ConfigPreflopDiagram"/>) and counts.
	/// </summary>
	public class PreflopDiagramCellRenderData
	{
		public int CellNmb;
		public int Row;
		public int Column;
		public double CellEdge;
		public PreflopDiagramSize Size;
		public List<int> RaiseHands;
		public List<int> CallHands;
		public bool? IsRaiseFilter;
		public NicknameRoom Player;
		public bool IsDoubleDiagram;

		public string RaiseColor;
		public string CallColor;
		public string RaiseHandsCountString;
		public string CallHandsCountString;
		public string RaiseHandsCountBrush;
		public string CallHandsCountBrush;
		public double RaiseHandsCountFontSize;
		public double CallHandsCountFontSize;

		public PreflopDiagramCellRenderData(int cellNmb, List<int> raiseHands, List<int> callHands, double callCellWeight, double raiseCellWeight,
			bool? isRaiseFilter, NicknameRoom player, bool isDoubleDiagram, PreflopDiagramSize size, ConfigPreflopDiagram config = null)
		{
			config = config ?? ConfigPreflopDiagram.I;

			CellNmb = cellNmb;
			Row = PreflopDiagramHelper.GetRow(cellNmb);
			Column = PreflopDiagramHelper.GetColumn(cellNmb);
			Size = size;
			CellEdge = size.Edge / 13d;
			RaiseHands = raiseHands ?? new List<int>();
			CallHands = callHands ?? new List<int>();
			IsRaiseFilter = isRaiseFilter;
			Player = player;
			IsDoubleDiagram = isDoubleDiagram;

			RaiseColor = GetColor(config.RaiseColorRanges, RaiseHands.Count, raiseCellWeight);
			CallColor = GetColor(config.CallColorRanges, CallHands.Count, callCellWeight);

			double fontSize = IsDoubleCell ? size.HandsCountFontSizeReduced : size.HandsCountFontSizeNormal;
			RaiseHandsCountString = size.ShowHandsCounts && RaiseHands.Count > 0 ? RaiseHands.Count.ToString() : null;
			CallHandsCountString = size.ShowHandsCounts && CallHands.Count > 0 ? CallHands.Count.ToString() : null;
			RaiseHandsCountBrush = config.Foreground;
			CallHandsCountBrush = config.Foreground;
			RaiseHandsCountFontSize = fontSize;
			CallHandsCountFontSize = fontSize;
		}

		public bool IsRaiseOnlyCell => RaiseHands.Count > 0 && CallHands.Count == 0;

		public bool IsCallOnlyCell => CallHands.Count > 0 && RaiseHands.Count == 0;

		public bool IsDoubleCell => RaiseHands.Count > 0 && CallHands.Count > 0;

		/// <summary>
		/// Hands of the diagram's own filter: raised hands when it ends on a raise, called ones when on a call, else all.
		/// </summary>
		public int BaseFilterHandsCount => IsRaiseFilter == null ? RaiseHands.Count + CallHands.Count : IsRaiseFilter.Value ? RaiseHands.Count : CallHands.Count;

		public bool HasDataToExport => BaseFilterHandsCount > 0;

		public IEnumerable<int> GetAllHandsIds() => RaiseHands.Concat(CallHands);

		string GetColor(List<ColorRange> colorRanges, int handsCount, double averageCellWeight)
		{
			if (handsCount == 0 || colorRanges == null || colorRanges.Count == 0)
				return null;

			double ratio = averageCellWeight > 0 ? handsCount / (double)PreflopDiagramHelper.GetCellWeight(CellNmb) / averageCellWeight : 0;
			var colorRange = colorRanges.FirstOrDefault(x => x.Range.Contains(ratio)) ??
				colorRanges.OrderBy(x => x.Range.AbsDistanceTo(ratio)).First();
			return colorRange.Color;
		}
	}
}
