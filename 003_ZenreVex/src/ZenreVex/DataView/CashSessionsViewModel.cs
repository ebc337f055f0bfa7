/*
 * Builds the list of cash sessions for the report date range and keeps it up to date as hands are
 * auto-imported. GetSessions filters the report's cash data by date and wraps each session in a
 * view model, newest first. Each imported hand either joins a session it overlaps or starts a new
 * one. Both paths hold LockObject. A session flagged IsRefreshRequired is refreshed the next time
 * it is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class CashSessionsViewModel : SessionsViewModel<CashSessionViewModel, SessionsSummary>
	{
		public IPlayersProvider Players;
		private PlayersBaseStatsRepository baseStatsRepository;

		protected override IEnumerable<CashSessionViewModel> GetSessions(PlayersStatisticsData psd, out SessionsSummary summary)
		{
			if (psd == null)
				throw new ArgumentNullException(nameof(psd));
			
			// Locks LockObject and then psd, so building sessions cannot interleave with
			// HandAutoImportedGlobalHandler, which also holds LockObject.
			lock ( LockObject )
			{
				lock ( psd )
				{
					if ( psd.ReportData?.CashDatas == null )
					{
						summary = null;
						return new List<CashSessionViewModel>();
					}

					// Negated ticks sort newest first: a session starting at 10:00 gets a smaller
					// key than one starting at 09:00, so it comes first.
					return SessionsHelper.GetSessions(psd.ReportData.CashDatas.Where( a  => ReportDateRange.Hits( a.Date ) ), out summary).Select( a => new CashSessionViewModel( a, Players ) ).ToList().SortBy( x => (-x.DateStarts.Ticks) );
				}
			}
		}

		protected async override void SelectedSessionChangedHandler(CashSessionViewModel selectedSession)
		{
			CashSessionViewModel nowSelectedSession = selectedSession;

			if (nowSelectedSession != null && nowSelectedSession.Graph != null)
			{
				await nowSelectedSession.Graph.LoadAsync();

				// Makes sure a hand tab is shown: if none is selected, the first tab is picked.
				if (nowSelectedSession.Hands.Tabs.All(x => !x.IsSelected))
				{
					nowSelectedSession.Hands.Tabs.First().IsSelected = true;
				}

				if (nowSelectedSession.IsRefreshRequired)
					nowSelectedSession.RefreshCommand.Execute(null);
			}

		}

		public void HandAutoImportedGlobalHandler(Hand hand)
		{
			lock ( LockObject )
			{
				if ( hand.IsTourney || !ReportDateRange.Hits( hand.DatePlayed ) )
					return;

				NicknameRoom player = Players.GetPlayers().FirstOrDefault( x => hand.GetPlayer( x.Nickname ) != null );

				// A hand that contains none of the tracked players is ignored.
				if ( Equals( player, default( NicknameRoom ) ) )
					return;

				WaitWhileLoading();

				CashSessionViewModel existedSession = Sessions.FirstOrDefault( x => x.CashSession.OverlapsHand( hand ) );

				if ( existedSession == null )
				{
					// The new session is added through the dispatcher at Background priority.
					DispatcherHelper.Invoke(
						() => Sessions.Add( new CashSessionViewModel( new CashSession( ReportHandData.FromHand( hand, hand.GetPlayer( player.Nickname ), hand.IdInDatabase, baseStatsRepository ) ), Players ) ),
						DispatcherPriority.Background );
				}
				else
				{
					existedSession.CashSession.Add( hand, player );
					// The flag makes a later selection of this session run RefreshCommand.
					if ( !existedSession.IsRefreshRequired )
						existedSession.IsRefreshRequired = true;
				}
			}
		}
	}
}
