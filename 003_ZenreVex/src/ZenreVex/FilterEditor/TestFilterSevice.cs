/*
 * Opens a test window for a filter near the mouse, sets its height to 700 and starts the first
 * hand batch at once. A null filter throws before any window is created.
 */
using System;

using Common;

using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class TestFilterSevice
	{
		#region Public Methods and Operators

		public static void ShowTest(Filter filter)
		{
			if (filter == null)
			{
				throw new ArgumentNullException(nameof(filter));
			}

			TestFilterViewModel testFilterViewModel = new TestFilterViewModel(filter);

			TestFilterWindow testFilterWindow = new TestFilterWindow()
			{
				DataContext = testFilterViewModel,
			};

			var testFilterWindowPositioned = testFilterWindow.SetToOpenNearMouseToFitMonitor();
			testFilterWindowPositioned.Height = 700;
			testFilterWindowPositioned.Show();

			// Starts searching right after Show, so results begin to fill in without the user
			// running the command.
			testFilterViewModel.FindMoreHandsCommand.Execute(null);
			testFilterWindowPositioned.Closed += (sender, args) =>
			{
				GCHelper.CollectAndLog();
			};
		}

		#endregion
	}
}
