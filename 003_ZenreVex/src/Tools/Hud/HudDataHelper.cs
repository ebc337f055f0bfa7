/*
 * Builds HudData snapshots for the HUD from a Hand. The static constructor resolves the
 * popup-proxy, filter-check and profile providers from Workflow once. Both builders use the HUD
 * profile for the hand's game type unless one is passed in, and they return null when none exists.
 * Both also require a ReplayerViewModel for replayer sources. GetHudDataOnHandStart yields an
 * initial-state snapshot without per-player data, while GetHudDataOnActionInHand also runs the
 * popup's display filters through a HandAnalyzer and builds per-player display data from the hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.Hud.Entities;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;

namespace ZenreVex.Hud
{
	public class HudDataHelper
	{
		private static readonly HudProfileProxyProvider hudProfileProxyProvider;
		private static readonly FilterCheckProxyProvider filterCheckProxyProvider;
		public static IProfileForGametypeProvider ProfileForGametypeProvider;

		#region Constructor

		static HudDataHelper()
		{
			hudProfileProxyProvider = Workflow.Get<HudProfileProxyProvider>();
			filterCheckProxyProvider = Workflow.Get<FilterCheckProxyProvider>();
			ProfileForGametypeProvider = Workflow.Get<IProfileForGametypeProvider>();
		}

		#endregion	// Constructor

		#region GetHudDataOnHandStart

		public static HudData GetHudDataOnHandStart(
			Hand hand,
			HandSources handSource,
			PlayerInHand playerOnPrefferedSeat,
			SessionAdvanced logSes,
			HudProfile hudProfile = null,
			ReplayerViewModel replayerHandViewModel = null)
		{
			hudProfile = hudProfile ?? ProfileForGametypeProvider.GetHudProfile(hand.GameType);
			if (hudProfile == null)
			{
				logSes.LogErrorUnqiue(
					"HudProfile for GameTypeOption = {0} is null in the ReplayerHudController.OnHandStateChanged");
				return null;
			}

			// Here the profile check runs first, so a missing profile returns null even for a
			// replayer source that has no view model.
			if (handSource == HandSources.Replayer && replayerHandViewModel == null)
				throw new InvalidOperationException("ReplayerViewModel should be specified for replayer HUD");

			// PlayerDynamicDisplayDatas stays null at hand start; the preferred seat falls back
			// from the given player to the hero, then to the hero recorded as sat out.
			return new HudData
			{
				Hand = hand,
				GameTypeOption = hand.GameTypeOption,
				IsInitialHandState = true,
				HandSource = handSource,
				HudProfile = hudProfile,
				ReplayerViewModel = replayerHandViewModel,
				TableHwnd = hand.TableHwnd,
				TableName = hand.TableName,
				PlayerDynamicDisplayDatas = null,
				PlayerOnPrefferedSeat = playerOnPrefferedSeat ?? hand.HeroPlayer
				   ?? hand.HeroPlayerSitOuted,
				HudPopupProxy = hudProfileProxyProvider.GetProxy(hudProfile.Id),
				MainPopupProfile = ProfileForGametypeProvider.GetPopupProfile(hand.GameType),
				DynamicMessage = hand.DynamicMessage,
				ShowdownHudInfo = ShowdownHudInfo.FromHand(hand)
			};
		}

		#endregion	// GetHudDataOnHandStart

		#region	GetHudDataOnActionInHand

		public static HudData GetHudDataOnActionInHand(
			Hand hand,
			HandSources handSource,
			PlayerInHand playerOnPrefferedSeat,
			SessionAdvanced logSes,
			HudProfile hudProfile = null,
			ReplayerViewModel replayerHandViewModel = null)
		{
			// A zero table handle is rejected before anything else, unlike the hand-start builder,
			// which copies the handle unchecked.
			if (hand.TableHwnd == IntPtr.Zero)
				throw new InvalidOperationException("hand.TableHwnd can't be zero");

			if (handSource == HandSources.Replayer && replayerHandViewModel == null)
				throw new InvalidOperationException("ReplayerViewModel should be specified for replayer HUD");

			hudProfile = hudProfile ?? ProfileForGametypeProvider.GetHudProfile(hand.GameType);
			if (hudProfile == null)
			{
				logSes.LogErrorUnqiue(
					"HudProfile for GameTypeOption = {0} is null in the ReplayerHudController.OnHandStateChanged");
				return null;
			}

			PopupProxy popupProxy = hudProfileProxyProvider.GetProxy(hudProfile.Id);

			// fill filters
			HandAnalyzer handAnalyzer = new HandAnalyzer(hand, new ActionHitsRanges());
			// Maps each player nickname to the ids of the display filters that hit that player.
			var playersHitedFilters = new Dictionary<string, List<int>>();
			if (popupProxy != null)
			{
				foreach (var filterCheckProxy in popupProxy.DisplayFiltersProxies)
				{
					List<string> playersHit = handAnalyzer.CheckCases(filterCheckProxy);
					// A null result from CheckCases leaves nothing to record for this filter; with
					// no popup proxy the map stays empty.
					if (playersHit == null)
						continue;

					// Each hit nickname gets this filter's base id added to its list, so a player
					// hit by two filters is listed under both ids.
					playersHit.ForEach(x => playersHitedFilters.AddOrAddToList(x, filterCheckProxy.BaseFilter.Id));
				}
			}

			// Each player's display data receives the filter-id list looked up by that player's
			// nickname in the map.
			return new HudData
			{
				Hand = hand,

				HandSource = handSource,
				HudProfile = hudProfile,
				GameTypeOption = hand.GameTypeOption,
				TableHwnd = hand.TableHwnd,
				TableName = hand.TableName,

				ReplayerViewModel = replayerHandViewModel,

				PlayerDynamicDisplayDatas = hand.Players
					.Select(x => PlayerDynamicDisplayDataHelper.GetData(hand, x,
						playersHitedFilters.GetValue(x.Nickname))).ToList(),

				PlayerOnPrefferedSeat = playerOnPrefferedSeat ?? hand.HeroPlayer ?? hand.HeroPlayerSitOuted,

				HudPopupProxy = popupProxy,
				MainPopupProfile = ProfileForGametypeProvider.GetPopupProfile(hand.GameType),

				PlayersHitedFilters = playersHitedFilters,

				DynamicMessage = hand.DynamicMessage
			};
		}

		#endregion	// GetHudDataOnActionInHand
	}
}
