using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using NCalc;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.Replayer
{
	/// <summary>
	///  This is a model for all hand state (including seats states) in a given replayer state
	/// </summary>
	public class ReplayerHandState
	{

		#region Public Properties

		public int StateIndex { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }


		public List<ReplayerSeatState> Seats = new List<ReplayerSeatState>();


		public List<Card> BoardCards { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = null;

		//total pot
		public double Pot { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0.0;


		//pot in bb
		public double PotInBB { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0.0;

		//total pot (without bets from all seats, only the base before all bets)
		public double InitialPot { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0.0;


		//pot in bb
		public double InitialPotInBB { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0.0;

		public PotOdds PotOdds { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = null;

		/// <summary>
		/// mark the final state in the hand replayer (end of showdown)
		/// </summary>
		public bool IsFinalState { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// mark the state when dealing cards (at the tstart of the new street)
		/// </summary>
		public bool IsBoardDealingState { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public Streets Street { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = Streets.PreFlop;
		public bool IsFirstState { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public ActionInHand LastActionInHand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = null;

		#endregion


		#region Public Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReplayerSeatState GetSeatState(string nickname)
		{
			return Seats.FirstOrDefault(x => x.Nickname == nickname);
		}

		#endregion


		#region Others

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return IsBoardDealingState ? BoardCards.AggregateToStr(x => x.Abbreviation, " ") : LastActionInHand.ToString();
		}

		#endregion

	}
}
