/*
 * Holds one row of a player list: who the player is, their hand and winnings data, their base
 * stats, whether they have notes, and their colour marker. Update fills the row in one call.
 * HandsData, BaseStats, HasNotes and ColorMarker raise change notifications when set, while
 * Nickname and Room do not. The two HitsFilter overloads test the row against a cash filter or a
 * tournament filter, range by range, and reject the row on the first range that does not hold.
 */
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.Database
{
	public partial class PlayerInListViewModel : ObservableObject
	{
		private string _nickname;
		/// <summary>
		/// Keeps the Unrecognized value until Update or the setter assigns a room.
		/// </summary>
		private Rooms _room = Rooms.Unrecognized;

		private PlayerHandsData _handsData;
		private ZenreVex.DataModel.BaseStats _baseStats;
		private bool _hasNotes;
		private ColorMarkerViewModel _colorMarker;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update(PlayerHandsData handsData, ZenreVex.DataModel.BaseStats baseStats, bool hasNotes)
		{
			// Nickname and Room are set first and raise no notification, so handlers of the later
			// HandsData, BaseStats and HasNotes events already see the new identity.
			Nickname = handsData.Player.Nickname;
			Room = handsData.Player.Room;
			HandsData = handsData;
			BaseStats = baseStats;
			HasNotes = hasNotes;
		}
		/// <summary>
		/// Unlike the properties below, this setter raises no change notification, so a UI bound to
		/// it does not refresh when only the nickname changes.
		/// </summary>
		public string Nickname
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _nickname; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _nickname = value; }
		}

		public Rooms Room
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _room; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _room = value; }
		}


		public PlayerHandsData HandsData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _handsData; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_handsData = value;
				RaisePropertyChanged(nameof(HandsData));
			}
		}


		public ZenreVex.DataModel.BaseStats BaseStats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _baseStats; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_baseStats = value;
				RaisePropertyChanged(nameof(BaseStats));
			}
		}


		public bool HasNotes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _hasNotes; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_hasNotes = value;
				RaisePropertyChanged(nameof(HasNotes));
			}
		}

		/// <summary>
		/// Update never assigns this, so the marker has to be set on its own.
		/// </summary>
		public ColorMarkerViewModel ColorMarker
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _colorMarker; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_colorMarker = value;
				RaisePropertyChanged(nameof(ColorMarker));
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HitsFilter(PlayersCashFilter filter)
		{
			// A null filter means nothing is filtered out, so every row passes.
			if (filter == null)
			{
				return true;
			}
			// Missing data is read as zero. For example, a player with no WinningsSummary counts
			// as 0 hands and 0 won, so they pass only when each of those ranges contains 0.
			if (!filter.HandsRange.Contains(HandsData.WinningsSummary?.CashWinData.HandsCount ?? 0, 0)
				|| !filter.VpipRange.Contains(BaseStats?.Vpip ?? 0, 0)
			   )
			{
				return false;
			}
			if (!filter.PfrRange.Contains(BaseStats?.Pfr ?? 0, 0)
				)
			{
				return false;
			}
			if (!filter.WonRange.Contains(HandsData.WinningsSummary?.CashWinData.NetWon ?? 0, 0))
			{
				return false;
			}
			if (!filter.WonEvRange.Contains(HandsData.WinningsSummary?.CashWinData.AllinEv ?? 0, 0))
			{
				return false;
			}
			if (!filter.WinRateRange.Contains(HandsData.WinningsSummary?.CashWinData.WinRate ?? 0, 0))
			{
				return false;
			}
			if (!filter.EvWinRateRange.Contains(HandsData.WinningsSummary?.CashWinData.EvWinRate ?? 0, 0))
			{
				return false;
			}
			if (!filter.WonFromHeroRange.Contains(HandsData.WinningsSummary?.CashWinData.NetWonFromHero ?? 0, 0))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks hands count, VPIP, PFR, net won, ROI and completed tournaments, all taken from
		/// the tournament figures rather than the cash ones. Checking stops at the first failed
		/// range.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HitsFilter(PlayersTournametnsFilter filter)
		{
			if (filter == null)
			{
				return true;
			}
			if (!filter.HandsRange.Contains(HandsData.WinningsSummary?.TournamentsWinData.HandsCount ?? 0, 0))
			{
				return false;
			}
			if (!filter.VpipRange.Contains(BaseStats?.Vpip ?? 0, 0)
				|| !filter.PfrRange.Contains(BaseStats?.Pfr ?? 0, 0)
			   )
			{

				return false;
			}
			// ROI and net won both come from TournamentsWinData. When the summary is missing, both
			// count as zero.
			if (!filter.WonRange.Contains(HandsData.WinningsSummary?.TournamentsWinData.NetWon ?? 0, 0)
				|| !filter.RoiRange.Contains(HandsData.WinningsSummary?.TournamentsWinData.Roi ?? 0, 0)
			   )
			{

				return false;
			}
			if (!filter.TournamentsCountRange.Contains(HandsData.WinningsSummary?.TournamentsWinData.CompletedTournamentsCount ?? 0, 0))
			{

				return false;
			}
			return true;
		}
	}
}
