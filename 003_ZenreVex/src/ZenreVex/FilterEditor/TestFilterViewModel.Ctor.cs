using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;

using Filter = ZenreVex.Model.Filter;

namespace ZenreVex.FilterEditor
{
	public partial class TestFilterViewModel
	{
		#region Constructors and Destructors

		/// <summary>
		/// Test of a filter on the hands of the database: the cases found and the progress, shown while searching.
		/// </summary>
		public TestFilterViewModel(Filter filter)
		{
			this.Filter = filter;
			this._lockObject = new object();
			this.Cases = new ObservableCollection<HandHitedTest>();
			this.Opportunities = new ObservableCollection<HandHitedTest>();

			this.progressUpdateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
			this.progressUpdateTimer.Tick += this.ProgressUpdateTimer_Tick;
			this.progressUpdateTimer.Start();
		}

		#endregion
	}
}
