/*
 * Keeps, per player and game type, the ids of badges currently active, and re-checks badge
 * expressions when stat data changes. OnPsdChanged hands the changed filter ids and that game
 * type's full stat data to UpdateActiveBadges. UpdateActiveBadges adds or removes ids in entries
 * already cached and publishes an activated or deactivated event for each change. The repository
 * handlers drop every cached entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
	public partial class BadgesCache : KeyValueCache<PlayerGameTypeId, List<int>>
	{
		private static Repository<Badge> _repository = Workflow.Get<Repository<Badge>>();

		private static PlayerBadgeActivated _badgeActivated = Workflow.EventAggregator.GetEvent<PlayerBadgeActivated>();
		private static PlayerBadgeDeactivated _badgeDeactivated = Workflow.EventAggregator.GetEvent<PlayerBadgeDeactivated>();
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsBadgeActive(int badgeId, NicknameRoom player, int gameTypeId)
		{
			// A key with no cached entry reports false.
			return GetItem(new PlayerGameTypeId(player, gameTypeId))?.Contains(badgeId) ?? false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPsdChanged(PsdChangedEventArgs e)
		{
			UpdateActiveBadges(e.Player, e.ChangedFiltersIds, e.GameTypeOption, e.Psd.GetGameTypeDataFull(e.GameTypeOption.Id));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateActiveBadges(NicknameRoom player, List<int> changedFiltersIds, GameTypeOption gameTypeOption, GameTypeStatData gameTypeStatData)
		{
			// Without stat data for this game type nothing can be evaluated, so no change is
			// reported.
			if (gameTypeStatData == null)
			{
				return false;
			}
			bool result = false;
			// Only entries already cached are updated; a player with no entry is skipped, and none
			// is created here.
			foreach (KeyValuePair<PlayerGameTypeId, List<int>> kv in CachedItems.Where(kv => kv.Key.Player.Equals(player) && kv.Key.GameTypeId == gameTypeOption.Id))
			{
				// Only badges whose expression uses a changed filter are re-evaluated, others keep
				// their state. Example: changed filters {5}; a badge using {3,5} is evaluated, one
				// using {3} is skipped.
				foreach (Badge badge in _repository.ListObjects.Where(x => x.StatisticalExpression != null && x.StatisticalExpression.FiltersIds.Any(changedFiltersIds.Contains)))
				{
					object res = ExpressionHelper.TryEvaluate(badge.StatisticalExpression, gameTypeStatData);

					// Anything but a true bool, including false, null or a non-bool result, counts
					// as inactive.
					if (res is bool boolV && boolV)
					{

						// The Contains checks keep each id at most once and publish only on a real
						// transition.
						if (!kv.Value.Contains(badge.Id))
						{
							result = true;
							kv.Value.Add(badge.Id);
							_badgeActivated.Publish(new PlayersBadgeEventArgs(player, badge.Id, gameTypeOption));
						}
					}
					else
					{
						if (kv.Value.Contains(badge.Id))
						{
							result = true;
							kv.Value.Remove(badge.Id);
							_badgeDeactivated.Publish(new PlayersBadgeEventArgs(player, badge.Id, gameTypeOption));
						}
					}
				}
			}
			// True when at least one badge was added or removed.
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _repository_ObjectCreated(Badge n)
		{
			// Any change to the badge set discards all cached lists.
			Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _repository_ObjectDeleted(Badge n)
		{
			Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _repository_ObjectModified(Badge n)
		{
			Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void _repository_RepositoryReloaded(object n)
		{
			Clear();
		}
	}
}
