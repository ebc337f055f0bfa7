/*
 * Builds replayer hand list items lazily from hand ids, skipping hands missing from the database
 * or rejected by the current filter; changing the filter cancels loading, clears the list and
 * reloads the first portion.
 */
using System.Threading.Tasks;
using ZenreVex.Common.Controls.ViewModels;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandsCollection : ScrollableLazyObservableCollection<HandIdViewProps, ReplayerHandListItemViewModel>
	{
		public ReplayerHandListFilter Filter { get; set; }

		/// <summary>
		/// Returns null for a hand that is missing or filtered out, and labels the item with
		/// PlayerInFocus or, if absent, the context's focused player nickname.
		/// </summary>
		public override ReplayerHandListItemViewModel LoadItem(HandIdViewProps handIdViewProps)
		{
			Hand hand;

			hand = HandsFromDatabaseProvider.GetHand(handIdViewProps.HandId);
			if (hand == null)
				return null;

			if (Filter != null)
			{
				if (!Filter.Hits(hand))
					return null;
			}

			return ReplayerHandListItemViewModel.FromHand(hand, handIdViewProps.PlayerInFocus ?? handIdViewProps.Context.IFocusedPlayerProvider.GetFocusedPlayer(hand).Nickname);
		}

		public async Task ClearFilter()
		{
			if (Filter != null)
				await ApplyFilter(null);
		}

		public async Task ApplyFilter(ReplayerHandListFilter filter)
		{
			CancelLoadingRequested = true;

			if (filter == null)
				BreakOnFails = true;
			else
				BreakOnFails = false;

			// Assigned before reloading, since LoadItem reads it for each hand.
			Filter = filter;
			Clear();

			await LoadFirstPortion();
		}
	}
}
