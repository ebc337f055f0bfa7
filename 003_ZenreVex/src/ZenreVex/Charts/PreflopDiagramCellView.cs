/*
 * Builds the WPF view for one preflop diagram cell: GetRootView creates a square Grid whose side
 * is _callEdge, and PopulateRootView then fills it. A cell is painted either as a single square in
 * the raise or call colour, or, for mixed cells, as two triangles in the raise and call colours.
 * When the diagram size turns on hand counts, CreateText overlays each list's count in a colour
 * that contrasts with its fill.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using Brushes = System.Windows.Media.Brushes;

namespace ZenreVex.DataView
{
	public class PreflopDiagramCellViewLogical : FrameworkElementLogical
	{
		public bool IsDoubleCell;
		public bool IsRaiseOnlyCell;
		public bool IsCallOnlyCell;

		private readonly PreflopDiagramSize _diagramSize;

		public string CallColor;
		public string RaiseColor;

		/// <summary>
		/// Side length of the root grid and of the single-colour squares.
		/// </summary>
		private double _callEdge;

		public string CallOppsBrush;
		public string RaiseOppsBrush;
		public double OppsFontSize = 0;
		public string CallOppsString;
		public string RaiseOppsString;
		public double RaiseOppsFontSize;
		public double CallOppsFontSize;

		private const string BaseColor = "Red";
		private const string BaseColor2 = "Pink";

		private List<int> _raiseHands;
		public List<int> RaiseHands { get => _raiseHands; set => _raiseHands = value; }

		private List<int> _callHands;
		public List<int> CallHands { get => _callHands; set => _callHands = value; }

		private NicknameRoom _nickname;
		public NicknameRoom Player { get => _nickname; set => _nickname = value; }

		public override FrameworkElement GetRootView()
		{
			// Only double cells clip, so the triangles and the negatively offset dot cannot draw
			// outside the square.
			if (IsDoubleCell)
				return new Grid { Width = _callEdge, Height = _callEdge, ClipToBounds = true };

			return new Grid { Width = _callEdge, Height = _callEdge };
		}
		
		public override void PopulateRootView(FrameworkElement rootView)
		{
			Panel panel = (Panel)rootView;

			#region if cell is RaiseOnly
			// This is checked before the call-only flag, so a cell with both flags set is drawn as
			// raise-only.
			if (IsRaiseOnlyCell) 
			{
				panel.Children.Add(new Rectangle { Fill = RaiseColor.ToBrush(), StrokeThickness = 0, Width = _callEdge, Height = _callEdge });

				// RaiseHands must be non-null whenever counts are shown, because its Count is read
				// here.
				if (_diagramSize.ShowHandsCounts)
					panel.Children.Add(CreateText(RaiseHands.Count, RaiseColor));

				return;
			}
			#endregion

			#region if cell is CallOnly
			if (IsCallOnlyCell) 
			{
				panel.Children.Add(new Rectangle { Fill = CallColor.ToBrush(), StrokeThickness = 0, Width = _callEdge, Height = _callEdge });

				if (_diagramSize.ShowHandsCounts)
					panel.Children.Add(CreateText(CallHands.Count, CallColor));

				return;
			}
			#endregion

			#region if cell is double (CallAndRaise)

			// The cast holds because GetRootView always returns a Grid.
			Grid gridPanel = (Grid)panel;
			gridPanel.ColumnDefinitions.Add(new ColumnDefinition());
			gridPanel.ColumnDefinitions.Add(new ColumnDefinition());

			var callBrush = CallColor.ToBrush();

			// Both triangles get the same size, Edge / 13.0, so an Edge of 520 gives 40. The down
			// triangle takes the raise colour and the up triangle the call colour.
			panel.Children.Add(PrimitivesHelper.CreateTriangleDown(_diagramSize.Edge / 13.0, RaiseColor.ToBrush()).SetGridSpan(2, 1));
			panel.Children.Add(PrimitivesHelper.CreateTriangleUp(_diagramSize.Edge / 13.0, callBrush).SetGridSpan(2, 1));

			if (_diagramSize.ShowHandsCounts)
			{
				// The dot is 60% of the cell edge. For example, an edge of 40 gives 40 / 2 * 1.20
				// = 24.
				double dotSize = _callEdge / 2 * 1.20;
				// The -2 left and bottom margins push the dot just past the bottom-left corner,
				// where the grid's clipping trims it.
				panel.Children.Add(new Ellipse { Width = dotSize, Height = dotSize, Fill = callBrush, StrokeThickness = 0, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(- 2, 0, 0, -2) }.SetRowAndColumn(1, 0));
			}

			if (_diagramSize.ShowHandsCounts)
			{
				panel.Children.Add(CreateText(RaiseHands.Count, RaiseColor));
				panel.Children.Add(CreateText(CallHands.Count, CallColor).SetRowAndColumn(1, 0));
			}
			#endregion
		}

		/// <summary>
		/// Formats the count with the invariant culture and takes the foreground from
		/// ToContrastBrush of the colour the text sits on.
		/// </summary>
		private TextBlock CreateText(int count, string brush)
		{
			return new TextBlock
			{
				FontSize = 11,
				VerticalAlignment = VerticalAlignment.Bottom,
				HorizontalAlignment = HorizontalAlignment.Center,
				Margin = new Thickness(0, 0, 0, 3),
				FontFamily = FontProvider.Arial,
				Foreground = brush.ToContrastBrush(),
				Text = count.ToString(System.Globalization.CultureInfo.InvariantCulture)
			};
		}
	}
}
