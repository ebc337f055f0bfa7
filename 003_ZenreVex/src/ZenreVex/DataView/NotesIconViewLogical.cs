using System.Windows;

namespace ZenreVex.DataView
{
	/// <summary>View of StatViewLogical</summary>	
	public class NotesIconViewLogical : FrameworkElementLogical
	{
		/// <summary>View of StatViewLogical</summary>	
		/// <param name="statViewData">PSD for player and GameType</param>
		/// <param name="context">Context for Logicals of stat</param>
		public NotesIconViewLogical(StatisticsViewData statViewData, StatisticsViewContext context)
		{
			this.statViewData = statViewData;
			this.context = context;
		}
		
		private readonly StatisticsViewData statViewData;
		private readonly StatisticsViewContext context;
		
		public override FrameworkElement GetRootView()
		{
			// Each call builds a fresh view and view model, so repeated calls never share one
			// instance.
			return SetProperties(new NotesIconManualView()
			{
				DataContext = new NotesIconManualViewModel(statViewData.Psd.Player, statViewData.GameTypeOption, context),
				Height = 15,
				MinWidth = 20
			});
		}

		public override string ToString()
		{
			// Fixed text, the same for every instance.
			return "NI";
		}
	}
}
