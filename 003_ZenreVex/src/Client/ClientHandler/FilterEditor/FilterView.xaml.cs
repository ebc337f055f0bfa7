/*
 * Code-behind that lets a splitter drag resize the action details panel, never below
 * SidePanelsDefaultWidth, and stores the final width in the filter editor window config when the
 * drag ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor
{
	public partial class FilterView
	{
		public double SidePanelsDefaultWidth;

		public FilterView()
		{
			InitializeComponent();
		}

		private void ActionDetailsView_OnDragDelta(object sender, DragDeltaEventArgs e)
		{
			// The drag moves MaxWidth in the opposite direction; e.g. default 200, MaxWidth 300
			// and a change of +150 gives max(200, 150) = 200.
			ActionDetailsView.MaxWidth = Math.Max(SidePanelsDefaultWidth, ActionDetailsView.MaxWidth - e.HorizontalChange);
			// A NaN Width means auto-sized, so only an explicit width is adjusted, and it is
			// clamped between the default and the new MaxWidth.
			if (!double.IsNaN(ActionDetailsView.Width))
				ActionDetailsView.Width = Math.Max(SidePanelsDefaultWidth, Math.Min(ActionDetailsView.MaxWidth, ActionDetailsView.Width - e.HorizontalChange));
		}

		private void SplitterButton_OnDragCompleted(object sender, DragCompletedEventArgs e)
		{
			ConfigFilterEditorWindow.I.ActionDetailsPanelWidth = ActionDetailsView.Width;
			ConfigFilterEditorWindow.I.Save();
		}
	}
}
