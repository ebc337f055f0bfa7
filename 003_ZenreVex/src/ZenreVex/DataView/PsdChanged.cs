using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.DataView
{
	/// <summary>Event, fire after Psd changed for Player and GameType</summary>
	public class PsdChanged: CompositePresentationEvent<PsdChangedEventArgs>
	{}

	/// <summary>Args for Event, fire after Psd changed for Player and GameType</summary>
	public class PsdChangedEventArgs
	{
		/// <summary>
		/// All fields are public and left at their defaults; subscribers see only what the
		/// publisher fills in.
		/// </summary>
		public NicknameRoom Player;
		public GameType GameType;
		public GameTypeOption GameTypeOption;
		public List<int> ChangedFiltersIds;
		public PlayersStatisticsData Psd; 
	}
}
