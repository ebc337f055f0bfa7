/*
 * Keeps, per player and room, a list of hands not yet reviewed and announces every change to its
 * length. The private AddToUnchecked filters an imported hand: auto import must be running, the
 * hero must be in the hand, and the final pot must reach the configured minimum in big blinds. It
 * then forwards each qualifying player to the public overload, which adds the hand at the front
 * unless one with the same game number is already listed. SetAllHandsChecked empties a player's
 * list. Each count change goes both to event subscribers and to the event aggregator, and the
 * methods that modify lists do so under Locker.
 */
namespace ZenreVex.DataView
{
	using System.Collections.Generic;
	using System.Linq;
	using Common;
	using global::Common;
	using static global::Common.Workflow;
	using Config;
	using ZenreVex.Import;
	using ZenreVex.Poker;

	public partial class UncheckedHandsService : IUncheckedHandsService
	{
		/// <summary>
		/// Newest hands come first, since additions insert at index 0; a player with no entry
		/// counts as zero.
		/// </summary>
		private readonly Dictionary<NicknameRoom, List<ParseAndProcess.Hand>> dictionary;

		private readonly object Locker;

		/// <summary>
		/// Starting with an empty delegate means raising the event never needs a null check.
		/// </summary>
		private System.Action<UncheckedHandsCountChangedEventArgs> uncheckedHandsCountChanged = delegate { };

		public event System.Action<UncheckedHandsCountChangedEventArgs> UncheckedHandsCountChanged
		{
			// Combines with the current delegate and publishes it with CompareExchange, retrying
			// if another thread replaced the field in between, so concurrent subscriptions are not
			// lost.
			add
			{
				System.Action<UncheckedHandsCountChangedEventArgs> action = uncheckedHandsCountChanged;
				System.Action<UncheckedHandsCountChangedEventArgs> action2;
				System.Action<UncheckedHandsCountChangedEventArgs> action3;
				do
				{
					action2 = action;
					action3 = (System.Action<UncheckedHandsCountChangedEventArgs>)System.Delegate.Combine(action2, value);
					action = System.Threading.Interlocked.CompareExchange(ref uncheckedHandsCountChanged, action3, action2);
				}
				while (action != action2);
			}
			remove
			{
				// Uses the same retry loop as add, with Delegate.Remove; removing a handler that
				// was never added leaves the invocation list unchanged.
				System.Action<UncheckedHandsCountChangedEventArgs> action = uncheckedHandsCountChanged;
				System.Action<UncheckedHandsCountChangedEventArgs> action2;
				do
				{
					action2 = action;
					System.Action<UncheckedHandsCountChangedEventArgs> value2 = (System.Action<UncheckedHandsCountChangedEventArgs>)System.Delegate.Remove(action2, value);
					action = System.Threading.Interlocked.CompareExchange(ref uncheckedHandsCountChanged, value2, action2);
				}
				while (action != action2);
			}
		}

		public int GetUncheckedHandsCount(NicknameRoom player)
		{
			List<ParseAndProcess.Hand> value = dictionary.GetValue(player);
			if (value == null)
			{
				return 0;
			}
			return value.Count;
		}

		public IEnumerable<ParseAndProcess.Hand> GetUncheckedHands(NicknameRoom player)
		{
			return dictionary.GetValue(player);
		}

		public void SetAllHandsChecked(NicknameRoom player)
		{
			lock (Locker)
			{
				List<ParseAndProcess.Hand> value = dictionary.GetValue(player);
				if (value == null)
				{
					return;
				}
				// The empty list stays in the dictionary, and the count-0 notice is sent only when
				// the player had an entry.
				value.Clear();
				OnUncheckedHandsCountChanged(player, 0);
			}
		}

		private void AddToUnchecked(ParseAndProcess.Hand hand)
		{
			if (!AutoImportWorker.IsStarted)
			{
				return;
			}
			lock (Locker)
			{
				if (hand == null || !hand.HasHero)
				{
					return;
				}
				// With a minimum of 10 BB, a hand whose final pot is 8 BB adds nothing for any
				// player.
				if (hand.FinalPotSizeInBB >= ConfigNotesIcon.I.MinPotSizeToShowInBB)
				{
					foreach (ParseAndProcess.PlayerInHand playerInHand in hand.Players)
					{
						NicknameRoom player = new NicknameRoom
						{
							Nickname = playerInHand.Nickname,
							Room = hand.Room
						};
						// Players with known cards are always added; others are added only when
						// showdown-only mode is off and DidVpip is set.
						if (playerInHand.IsCardsKnown)
						{
							AddToUnchecked(hand, player);
							continue;
						}
						if (ConfigNotesIcon.I.ToShowOnlyWithShowdown || !playerInHand.DidVpip)
						{
							continue;
						}
						AddToUnchecked(hand, player);
					}
				}
			}
		}

		public void AddToUnchecked(ParseAndProcess.Hand hand, NicknameRoom player)
		{
			lock (Locker)
			{
				if (hand == null)
				{
					return;
				}
				// A hand is added only when the player has no list yet, or the list holds no hand
				// with the same GameNumber, so importing the same hand twice does not raise the
				// count.
				if (!dictionary.ContainsKey(player) || !dictionary[player].Any((ParseAndProcess.Hand z) => z.GameNumber == hand.GameNumber || (z.IsDynamic && hand.IsDynamic && hand.GameNumber == z.GameNumber)))
				{
					dictionary.AddOrInsertToList(player, 0, hand);
					// The event carries the new length: with 2 hands already listed, it reports 3.
					OnUncheckedHandsCountChanged(player, dictionary.GetValue(player).Count);
				}
			}
		}

		private void OnUncheckedHandsCountChanged(NicknameRoom player, int count)
		{
			// Both callers hold Locker here, so handlers run inside the lock; local subscribers
			// are notified first, then the aggregator receives a separate args object.
			this.uncheckedHandsCountChanged(new UncheckedHandsCountChangedEventArgs
			{
				Player = player,
				UncheckedHandsCount = count
			});
			EventAggregator.GetEvent<UncheckedHandsCountChanged>().Publish(new UncheckedHandsCountChangedEventArgs
			{
				Player = player,
				UncheckedHandsCount = count
			});
		}
	}
}
