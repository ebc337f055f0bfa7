/*
 * Turns a replayed hand's list of states into bindable properties for a replayer view: pot, pot
 * chip heaps, board cards, pot odds and per-seat view models. The state shown is the one at
 * CurrentHandStateIndex. Each navigation call passes the target state to SetHandState and only
 * then moves the index, so SetHandState and the animation helpers can compare the old state, still
 * at the current index, with the new one. Setting ReplayerSize recomputes the layout values from
 * the ReplayerProfile proportions and rearranges the seats. Seat view models are built from the
 * first state applied and are updated in place after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using Gurock.SmartInspect;
using ZenreVex.Config;
using ZenreVex.Replayer.Chips;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandViewModel: ObservableObject, IReplayerHandNavigationStateProvider, IReplayerHandNavigationObserver
	{
		private Size _replayerSize;
		private Point _playingAreaVerticalOffset;
		private Point _boardCardsStartPoint;
		private Point _potStartPoint;
		private Point _potChipsStartPoint;
		private double _potFontSize;
		private double _boardCardWidth;
		private List<Card> _boardCards;
		private double _pot;
		private List<List<ReplayerChip>> _potChipHeaps;
		private double _initialPot;
		private int _currentHandStateIndex;
		private double _chipWidth;
		private double _colorMarkerWidth;
		private PotOdds potOdds;

		public Hand Hand { get; set; }

		public string NicknameOnPrefferedSeat { get; set; }

		public bool IsMini { get; }

		public event Action<Streets> StreetCardsAnimated;

		public event Action<Streets> StreetCardsBackAnimated;

		public event Action<ReplayerHandViewModel, ReplayerHandStateChangedEventArgs> HandStateChanged;

		/// <summary>
		/// Throws if HandStates is unset or the index is out of range, so it is only valid once
		/// states are loaded.
		/// </summary>
		public ReplayerHandState CurrentHandState => HandStates[CurrentHandStateIndex];

		public List<ReplayerHandState> HandStates { get; set; }

		public ReplayerProfile ReplayerProfile { get; set; }

		public BitmapImage TableImage { get; set; }

		public List<ReplayerSeatViewModel> Seats { get; set; }

		public int TableSize;
		
		public Size ReplayerSize
		{
			get { return _replayerSize; }
			set
			{
				_replayerSize = value;
				OnReplayerSizeChanged();
				RaisePropertyChanged("ReplayerSize");
			}
		}

		public Point PlayingAreaVerticalOffset
		{
			get { return _playingAreaVerticalOffset; }
			set
			{
				_playingAreaVerticalOffset = value;
				RaisePropertyChanged("PlayingAreaVerticalOffset");
			}
		}

		public Point BoardCardsStartPoint
		{
			get { return _boardCardsStartPoint; }
			set
			{
				_boardCardsStartPoint = value;
				RaisePropertyChanged("BoardCardsStartPoint");
			}
		}

		public Point PotStartPoint
		{
			get { return _potStartPoint; }
			set
			{
				_potStartPoint = value;
				RaisePropertyChanged("PotStartPoint");
			}
		}

		public Point PotChipsStartPoint
		{
			get { return _potChipsStartPoint; }
			set
			{
				_potChipsStartPoint = value;
				RaisePropertyChanged("PotChipsStartPoint");
			}
		}

		public double PotFontSize
		{
			get { return _potFontSize; }
			set
			{
				_potFontSize = value;
				RaisePropertyChanged("PotFontSize");
			}
		}

		public double BoardCardWidth
		{
			get { return _boardCardWidth; }
			set
			{
				_boardCardWidth = value;
				RaisePropertyChanged("BoardCardWidth");
			}
		}

		public List<Card> BoardCards
		{
			get { return _boardCards; }
			set
			{
				_boardCards = value;
				RaisePropertyChanged("BoardCards");
			}
		}

		public double Pot
		{
			get { return _pot; }
			set
			{
				_pot = value;
				RaisePropertyChanged("Pot");
			}
		}

		public List<List<ReplayerChip>> PotChipHeaps
		{
			get { return _potChipHeaps; }
			set
			{
				_potChipHeaps = value;
				RaisePropertyChanged("PotChipHeaps");
			}
		}

		public double InitialPot
		{
			get { return _initialPot; }
			set
			{
				_initialPot = value;
				RaisePropertyChanged("InitialPot");
			}
		}

		public int CurrentHandStateIndex
		{
			get { return _currentHandStateIndex; }
			// Raises no change notification; navigation methods write it only after SetHandState
			// has used the old value.
			set { _currentHandStateIndex = value; }
		}

		public double ChipWidth
		{
			get { return _chipWidth; }
			set
			{
				_chipWidth = value;
				RaisePropertyChanged("ChipWidth");
			}
		}

		public double ColorMarkerWidth
		{
			get { return _colorMarkerWidth; }
			set
			{
				_colorMarkerWidth = value;
				RaisePropertyChanged("ColorMarkerWidth");
			}
		}

		public PotOdds PotOdds
		{
			get { return potOdds; }
			set
			{
				potOdds = value;
				RaisePropertyChanged("PotOdds");
			}
		}

		public void SetHandState(ReplayerHandState handState, bool animated)
		{
			try
			{
				// Shown either in big blinds or in amounts, depending on the config flag, rounded
				// to two decimals.
				Pot = (ConfigReplayer.I.ShowBbsInsteadOfAmounts)
					? Math.Round(handState.PotInBB, 2).Rounded()
					: Math.Round(handState.Pot, 2).Rounded();

				// Chip heaps always come from the raw InitialPot amount, even when big blinds are
				// displayed. The profile's MaxChipHeapsInPot and MaxChipsInHeap cap the heaps.
				PotChipHeaps = ChipHelper.GetChipHeaps(ChipHelper.GetChips(handState.InitialPot.Rounded(), this.ReplayerProfile.Chips), this.ReplayerProfile.MaxChipHeapsInPot, this.ReplayerProfile.MaxChipsInHeap);
				InitialPot = ((ConfigReplayer.I.ShowBbsInsteadOfAmounts) ? Math.Round(handState.InitialPotInBB, 2).Rounded() : Math.Round(handState.InitialPot, 2).Rounded());
				// Copied into a new list, so the view never holds the state's own collection; null
				// when the state has no board cards.
				BoardCards = (handState.BoardCards != null) ? handState.BoardCards.ToList() : null;
				PotOdds = handState.PotOdds;

				// The first applied state creates the seat view models. Later states reuse them by
				// position, so every state must list seats in the same order and count.
				if (Seats == null)
				{
					Seats = handState.Seats.Select(a => new ReplayerSeatViewModel(a, ReplayerProfile, TableSize, this)).ToList();
				}
				else
				{
					for (int i = 0; i < handState.Seats.Count; i++)
					{
						Seats[i].SetState(handState.Seats[i]);

						if (animated)
						{
							// The direction comes from StateIndex. For example, an old StateIndex
							// of 3 and a new one of 4 gives a forward animation, while 4 back to 3
							// gives a backward one.
							if (HandStates[CurrentHandStateIndex].StateIndex < handState.StateIndex)
							{
								Seats[i].AnimateStateSwitchToNext(HandStates[CurrentHandStateIndex].Seats[i], handState.Seats[i]);
							}
							else
							{
								Seats[i].AnimateStateSwitchToPrevious(HandStates[CurrentHandStateIndex].Seats[i], handState.Seats[i]);
							}
						}
					}
				}

				if (HandStateChanged != null)
				{
					// The arguments carry the old state (null if the index is out of range), the
					// new state and a forward flag.
					HandStateChanged(this, new ReplayerHandStateChangedEventArgs((CurrentHandStateIndex >= 0 && CurrentHandStateIndex < HandStates.Count) ? HandStates[CurrentHandStateIndex] : null, handState, (HandStates[CurrentHandStateIndex].StateIndex < handState.StateIndex)));
				}
			}
			catch (Exception exception)
			{
				LogSessions.Main.LogException("in ReplayerHandViewModel.SetHandState", exception);
			}
		}

		public void AddAnimationsToNextState(ReplayerHandState prevHandState, ReplayerHandState newHandState)
		{
			// Runs only when the street advances. Each seat gets its bet from the previous state
			// back, and that bet is then animated into the pot before the new street cards are
			// animated.
			if (newHandState != null && prevHandState != null && newHandState.Street > prevHandState.Street)
			{
				Seats?.NotNull().ForEach(x =>
				{
					ReplayerSeatState oldReplayerSeatState = prevHandState.GetSeatState(x.Nickname);

					// BetAmount follows the display mode, while ChipsAmount always uses the raw
					// bet, so the chip pictures reflect real money.
					x.BetAmount = ((ConfigReplayer.I.ShowBbsInsteadOfAmounts) ? oldReplayerSeatState.BetAmountInBB : oldReplayerSeatState.BetAmount).Rounded();
					x.ChipsAmount = ((double)oldReplayerSeatState.BetAmount).Rounded();
					x.RaiseChipsToPotAnimated(PotChipsStartPoint);
				});

				StreetCardsAnimated?.Invoke(newHandState.Street);
			}

			// The final state clears the pot display.
			if (newHandState != null && newHandState.IsFinalState)
			{
				Pot = 0;
				InitialPot = 0;
				PotChipHeaps = null;
			}
		}

		public void AddAnimationsToPreviosState(ReplayerHandState prevHandState, ReplayerHandState newHandState)
		{
			// Here prevHandState is the state being left. Its later-street board cards are
			// restored so the view can animate them back off.
			if (prevHandState != null && newHandState.Street < prevHandState.Street)
			{
				BoardCards = prevHandState.BoardCards.ToList();
				StreetCardsBackAnimated?.Invoke(prevHandState.Street);
			}
		}

		public void OnReplayerSizeChanged()
		{
			// A zero width before layout, or a missing profile, skips the work. The profile values
			// are proportions of the replayer size. For example, a BoardCardWidth of 0.05 at a
			// width of 800 gives 40.
			if (ReplayerSize.Width == 0 || this.ReplayerProfile == null)
			{
				return;
			}

			BoardCardWidth = this.ReplayerProfile.BoardCardWidth * ReplayerSize.Width;
			BoardCardsStartPoint = this.ReplayerProfile.BoardTopLeftCorner.Scale(ReplayerSize.Width, ReplayerSize.Height);
			PotStartPoint = this.ReplayerProfile.PotTopLeftCorner.Scale(ReplayerSize.Width, ReplayerSize.Height);
			PotChipsStartPoint = this.ReplayerProfile.PotChipsStartPoint.Scale(ReplayerSize.Width, ReplayerSize.Height);
			ChipWidth = ReplayerSize.Width * this.ReplayerProfile.ChipWidth;
			ColorMarkerWidth = ReplayerSize.Width * this.ReplayerProfile.ColorMarkerWidth;

			Size size = ReplayerSize;

			Seats?.ForEach(x => x?.Arrange(size, this.ReplayerProfile, this.TableSize));
		}

		#region IReplayerHandNavigationStateProvider implementation

		public Streets CurrentStreet => CurrentHandState.Street;

		/// <summary>
		/// With 5 states, index 3 returns true and index 4 returns false.
		/// </summary>
		public bool IsNextActionAvailable => CurrentHandStateIndex < HandStates.Count - 1;

		public bool IsPreviousActionAvailable => CurrentHandStateIndex > 0;

		public Streets LastStreet => Hand.LastStreet;

		public event Action StateUpdated;

		public void OnNextAction()
		{
			// Throws at the last state, so callers should check IsNextActionAvailable first. The
			// index is incremented last because both calls below read the current index as the old
			// state.
			ReplayerHandState newHandState = HandStates[CurrentHandStateIndex + 1];

			SetHandState(newHandState, true);
			AddAnimationsToNextState(HandStates[CurrentHandStateIndex], newHandState);

			int prevHandStateindex = CurrentHandStateIndex;

			CurrentHandStateIndex = prevHandStateindex + 1;
		}

		public void OnPreviousAction()
		{
			// Mirrors OnNextAction and throws at index 0; check IsPreviousActionAvailable first.
			ReplayerHandState newHandState = HandStates[CurrentHandStateIndex - 1];

			SetHandState(newHandState, true);
			AddAnimationsToPreviosState(HandStates[CurrentHandStateIndex], newHandState);

			int prevHandStateindex = CurrentHandStateIndex;

			CurrentHandStateIndex = prevHandStateindex - 1;
		}

		public void OnSwitchStreet(Streets street)
		{
			// Jumps to the first state of the street without animation; does nothing if the street
			// never occurs.
			ReplayerHandState state = HandStates.FirstOrDefault(x => x.Street == street);

			if (state != null)
			{
				SetHandState(state, false);
				CurrentHandStateIndex = HandStates.IndexOf(state);
			}
		}

		public void OnSkipToEnd()
		{
			// Throws when HandStates is empty.
			SetHandState(HandStates.Last(), false);
			CurrentHandStateIndex = HandStates.Count - 1;
		}

		public void OnReset()
		{
			// Unanimated return to the first state; the index is set after the state is applied,
			// as in the other navigation methods.
			ReplayerHandState newHandState = HandStates[0];

			SetHandState(newHandState, false);

			CurrentHandStateIndex = 0;
		}
		#endregion
	}
}
