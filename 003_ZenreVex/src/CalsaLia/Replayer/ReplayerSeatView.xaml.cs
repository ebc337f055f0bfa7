/*
 * Drives a poker hand replayer's seat control by turning its view model's animation events into
 * WPF animations. These cover chip stacks sliding between seat, bet spot, pot and winner, extra
 * chips, card fades on fold, a flash of the action label and an active-seat shadow. The control
 * takes its DataContext as its view model, subscribes on Loaded and unsubscribes on Unloaded. Most
 * chip moves go through AnimateTranslate, with offsets taken as differences between points the
 * view model supplies. The public duration fields must be set by the owner, since every animation
 * length is read from them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Common;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;
using JetBrains.Annotations;
namespace ZenreVex.Replayer
{
	public partial class ReplayerSeatView: UserControl
	{
		public ReplayerSeatView()
		{
			// Hooking these before InitializeComponent means a DataContext that arrives while the
			// XAML loads is still observed.
			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;

			InitializeComponent();
		}

		void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (ViewModel != null)
			{
				// The previous view model is detached first so it can no longer start animations
				// on this control.
				UnsubscribeFromViewModelEvents(ViewModel);
			}
			// A DataContext of any other type throws on this cast, while null is accepted and
			// clears ViewModel.
			ViewModel = (ReplayerSeatViewModel)e.NewValue;
			if (ViewModel != null)
			{
				SubscribeOnViewModelEvents(ViewModel);
			}
		}

		void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Loaded can follow an earlier Unloaded, so the handlers are attached again here.
			SubscribeOnViewModelEvents(ViewModel);
		}

		void OnUnloaded(object sender, RoutedEventArgs e)
		{
			UnsubscribeFromViewModelEvents(ViewModel);
		}

		void SubscribeOnViewModelEvents(ReplayerSeatViewModel vm)
		{
			if (vm == null)
			{
				return;
			}
			// Both DataContextChanged and Loaded call this method, so removing before adding keeps
			// each handler attached at most once. Removing a delegate that is not attached does
			// nothing.
			UnsubscribeFromViewModelEvents(vm);

			vm.ChipsAnimated += OnChipsAnimated;
			vm.ChipsToPotAnimated += OnChipsToPotAnimated;
			vm.ChipsBackAnimated += OnChipsBackAnimated;
			vm.ExtraChipsAnimated += OnExtraChipsAnimated;
			vm.ExtraChipsBackAnimated += OnExtraChipsBackAnimated;
			vm.ChipsToPotBackAnimated += OnChipsToPotBackAnimated;
			vm.ActionAnimated += OnActionAnimated;
			vm.FoldAnimated += OnFoldAnimated;
			vm.FoldBackAnimated += OnFoldBackAnimated;
			vm.ChipsToWinnerAnimated += OnChipsToWinnerAnimated;
			vm.IsActiveAnimated += OnIsActiveAnimated;
		}

		void UnsubscribeFromViewModelEvents([CanBeNull] ReplayerSeatViewModel vm)
		{
			if (vm == null)
			{
				return;
			}

			vm.ChipsAnimated -= OnChipsAnimated;
			vm.ChipsToPotAnimated -= OnChipsToPotAnimated;
			vm.ChipsBackAnimated -= OnChipsBackAnimated;
			vm.ExtraChipsAnimated -= OnExtraChipsAnimated;
			vm.ExtraChipsBackAnimated -= OnExtraChipsBackAnimated;
			vm.ChipsToPotBackAnimated -= OnChipsToPotBackAnimated;
			vm.ActionAnimated -= OnActionAnimated;
			vm.FoldAnimated -= OnFoldAnimated;
			vm.FoldBackAnimated -= OnFoldBackAnimated;
			vm.ChipsToWinnerAnimated -= OnChipsToWinnerAnimated;
			vm.IsActiveAnimated -= OnIsActiveAnimated;
		}


		/// <summary>
		/// These are all in milliseconds. ChipsAnimationDurationMs sets the length of every move
		/// and fade that AnimateTranslate runs.
		/// </summary>
		public int ChipsAnimationDurationMs;
		public int FoldAnimationDurationMs;
		public int ActionAnimationDurationMs;
		public int IsActiveAnimationDurationMs;
		/// <summary>
		/// This is how long the action label stays fully visible before it starts fading out.
		/// </summary>
		public int LastActionShowDurationMs => 200;
		public int ChipsFromPotAtSdAnimDelayMs;
		public ReplayerSeatViewModel ViewModel { get; set; }
		/// <summary>
		/// View that represents Bet amount.
		/// </summary>
		public FrameworkElement ChipsView => ChipsStackPanel;

		#region Events handlers
		public void OnChipsAnimated()
		{
			// The stack starts at the seat centre and slides to its own spot at offset (0,0) while
			// it fades in. For example, a centre of (100,50) and a corner of (160,90) give a start
			// offset of (-60,-40).
			Point finalPosition = ViewModel.SeatBounds.Center;
			Point initialPosition = ViewModel.ChipsLeftBottomCorner;
			double deltaX = finalPosition.X - initialPosition.X;
			double deltaY = finalPosition.Y - initialPosition.Y;

			AnimateTranslate(
				ChipsView,
				deltaX, deltaY,
				0, 0,
				easeX: EasingMode.EaseOut,
				easeY: EasingMode.EaseInOut,
				opacityTo: 1,
				onCompleted: null,
				fillBehavior: FillBehavior.HoldEnd
				);
		}
		public void OnChipsBackAnimated()
		{
			// This is the reverse of OnChipsAnimated: the stack slides from its spot back to the
			// seat centre and fades out, and then the bet and chip amounts are cleared.
			Point finalPosition = ViewModel.SeatBounds.Center;
			Point initialPosition = ViewModel.ChipsLeftBottomCorner;
			double deltaX = finalPosition.X - initialPosition.X;
			double deltaY = finalPosition.Y - initialPosition.Y;

			AnimateTranslate(
				ChipsView,
				0, 0,
				deltaX, deltaY,
				easeX: EasingMode.EaseIn,
				easeY: EasingMode.EaseIn,
				opacityTo: 0,
				onCompleted: SetBetAmountToZero,
				fillBehavior: FillBehavior.HoldEnd
				);
		}
		public void OnExtraChipsBackAnimated(double deltaChipsAmount, double deltaBetAmount)
		{
			// Only the size of the change is drawn, rounded to two decimals. The element is shown
			// at full opacity before it slides to the seat.
			ExtraChips.Content = CreateChipsView(deltaChipsAmount.Rounded(2).Abs());
			ExtraChips.Opacity = 1;

			double deltaX = ViewModel.SeatBounds.Center.X - ViewModel.ChipsLeftBottomCorner.X;
			double deltaY = ViewModel.SeatBounds.Center.Y - ViewModel.ChipsLeftBottomCorner.Y;

			AnimateTranslate(
				ExtraChips,
				0, 0,
				deltaX, deltaY,
				easeX: EasingMode.EaseIn,
				easeY: EasingMode.EaseIn,
				opacityTo: 0,
				onCompleted: null,
				fillBehavior: FillBehavior.HoldEnd
				);
		}
		public void OnExtraChipsAnimated(double deltaChipsAmount, double deltaBetAmount)
		{
			double deltaX = ViewModel.SeatBounds.Center.X - ViewModel.ChipsLeftBottomCorner.X;
			double deltaY = ViewModel.SeatBounds.Center.Y - ViewModel.ChipsLeftBottomCorner.Y;

			// The amounts are added only once the chips have landed. Because keepOpacity is false
			// the fade is not held, so ExtraChips is hidden explicitly in the callback.
			ExtraChips.Content = CreateChipsView(deltaChipsAmount.Rounded(2));
			AnimateTranslate(ExtraChips, deltaX, deltaY, 0, 0,
				easeX: EasingMode.EaseOut,
				easeY: EasingMode.EaseIn,
				opacityTo: 1,
				onCompleted: () =>
				{
					var replayerSeatViewModel = ViewModel;
					if (replayerSeatViewModel != null)
					{
						// Absolute values are added, so the amounts grow whatever the sign of the
						// arguments.
						replayerSeatViewModel.BetAmount += deltaBetAmount.Rounded(2).Abs();
						replayerSeatViewModel.ChipsAmount += deltaChipsAmount.Abs();
					}
					if (ExtraChips != null)
					{
						ExtraChips.Opacity = 0;
					}
				},
				keepOpacity: false);
		}
		public void OnChipsToPotAnimated(Point potCenter)
		{
			ReplayerSeatViewModel replayerSeatViewModel = ViewModel;
			if (replayerSeatViewModel != null)
			{
				// With FillBehavior.Stop the transform and the opacity fall back to their base
				// values when the move ends, while SetBetAmountToZero empties the stack that would
				// reappear.
				AnimateTranslate(
					ChipsView,
					fromX: 0,
					fromY: 0,
					toX: potCenter.X - replayerSeatViewModel.ChipsLeftBottomCorner.X,
					toY: potCenter.Y - replayerSeatViewModel.ChipsLeftBottomCorner.Y,
					easeX: EasingMode.EaseInOut,
					easeY: EasingMode.EaseInOut,
					opacityTo: 0,
					onCompleted: SetBetAmountToZero,
					keepOpacity: false,
					fillBehavior: FillBehavior.Stop);
			}
		}
		public void OnChipsToPotBackAnimated(Point potCenterPoint)
		{
			// The stack is made invisible first so it does not flash at its own spot before it
			// moves in from the pot.
			ChipsView.Opacity = 0;
			AnimateTranslate(
				view: ChipsView,
				fromX: -ViewModel.ChipsLeftBottomCorner.X + potCenterPoint.X,
				fromY: -ViewModel.ChipsLeftBottomCorner.Y + potCenterPoint.Y,
				toX: 0,
				toY: 0,
				easeX: EasingMode.EaseInOut,
				easeY: EasingMode.EaseInOut,
				opacityTo: 1,
				onCompleted: null
			);
		}
		public void OnIsActiveAnimated()
		{
			if (ViewModel.IsActive)
			{
				// An active seat animates its shadow to blur 15 and depth 5, and an inactive one
				// animates both to 0. With no From value set, toggling mid-animation continues
				// from the current value.
				SeatShadowEffect.BeginAnimation(DropShadowEffect.BlurRadiusProperty, new DoubleAnimation(15, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
				SeatShadowEffect.BeginAnimation(DropShadowEffect.ShadowDepthProperty, new DoubleAnimation(5, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
			}
			else
			{
				SeatShadowEffect.BeginAnimation(DropShadowEffect.BlurRadiusProperty, new DoubleAnimation(0, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
				SeatShadowEffect.BeginAnimation(DropShadowEffect.ShadowDepthProperty, new DoubleAnimation(0, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
			}
		}
		public void OnChipsToWinnerAnimated(double wonchips, double wonamount)
		{
			// The chips start at the pot's start point and slide to this seat's spot. An opacityTo
			// of -1 skips the opacity animation, so the current opacity stays.
			Point initialPosition = ViewModel.ParentHandViewModel.PotChipsStartPoint;
			Point finalPosition = ViewModel.ChipsLeftBottomCorner;

			double deltaX = initialPosition.X - finalPosition.X;
			double deltaY = initialPosition.Y - finalPosition.Y;

			AnimateTranslate(
				ChipsView,
				deltaX, deltaY,
				0, 0,
				easeX: EasingMode.EaseInOut,
				easeY: EasingMode.EaseInOut,
				opacityTo: -1,
				onCompleted: null
				);
		}
		public void OnFoldBackAnimated()
		{
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (VisibleCards != null && ViewModel?.VisibleCards != null)
			{
				// The cards are reset to transparent and faded back in, and the end value is held.
				VisibleCards.Opacity = 0;
				VisibleCards.AnimateOpacity(1, FoldAnimationDurationMs, fillBehavior: FillBehavior.HoldEnd);
			}
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (HiddenCards != null && ViewModel?.HiddenCards != null && ViewModel.HiddenCards.Count > 0)
			{
				// Hidden cards are faded back only when the list has at least one card.
				HiddenCards.Opacity = 0;
				HiddenCards.AnimateOpacity(1, FoldAnimationDurationMs, fillBehavior: FillBehavior.HoldEnd);
			}
		}
		public void OnFoldAnimated()
		{
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (HiddenCards != null && ViewModel?.HiddenCards != null)
			{
				if (ViewModel.HiddenCards.Count > 0)
				{
					// The flag stays true while the fade runs and is cleared in the callback. With
					// FillBehavior.Stop the element's opacity then returns to its unanimated
					// value.
					ViewModel.IsCardsHidden = true;
					HiddenCards.AnimateOpacity(
						to: 0,
						durationMs: FoldAnimationDurationMs,
						fillBehavior: FillBehavior.Stop,
						onCompleted: () => { ViewModel.IsCardsHidden = false; });
				}
			}
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (VisibleCards != null && ViewModel?.VisibleCards != null)
			{
				if (ViewModel.VisibleCards.Count > 0)
				{
					ViewModel.IsCardsVisible = true;
					VisibleCards.AnimateOpacity(
						to: 0,
						durationMs: FoldAnimationDurationMs,
						fillBehavior: FillBehavior.Stop,
						onCompleted: () => { ViewModel.IsCardsVisible = false; });
				}
			}
		}
		public void OnActionAnimated(Poker.ActionTypes actionType)
		{
			// The nickname is hidden while the action label is shown in its place.
			NicknameTextBlock.Opacity = 0;
			ActionTextBlock.Text = actionType.ToLongAbbr().ToUpper();
			var doubleAnimation = new DoubleAnimation
			{
				To = 1,
				Duration = TimeSpan.FromMilliseconds(ActionAnimationDurationMs)
			};
			// This starts a chain: fade in, then OnTextBlockAppeared waits
			// LastActionShowDurationMs and fades out, then OnTextBlockHidden brings the nickname
			// back.
			doubleAnimation.Completed += OnTextBlockAppeared;
			ActionTextBlock.BeginAnimation(OpacityProperty, doubleAnimation);
		}

		void OnTextBlockAppeared(object s, EventArgs e)
		{
			// When the view model or its parent hand is gone the chain stops, leaving the label
			// visible and the nickname hidden.
			if (ViewModel?.ParentHandViewModel == null)
			{
				return;
			}
			var doubleAnimation = new DoubleAnimation
			{
				To = 0,
				Duration = TimeSpan.FromMilliseconds(ActionAnimationDurationMs),
				BeginTime = TimeSpan.FromMilliseconds(LastActionShowDurationMs)
			};
			doubleAnimation.Completed += OnTextBlockHidden;
			ActionTextBlock.BeginAnimation(OpacityProperty, doubleAnimation);

		}

		void OnTextBlockHidden(object s , EventArgs e)
		{
			// The nickname returns only if the label really reached zero. If a newer action has
			// already begun fading the label in, the nickname stays hidden.
			if (ActionTextBlock.Opacity.IsAlmostZero())
			{
				NicknameTextBlock.Opacity = 1;
			}
		}
		#endregion
		#region Methods
		public void AnimateTranslate(
			[NotNull] FrameworkElement view,
			double fromX,
			double fromY,
			double toX,
			double toY,
			EasingMode easeX,
			EasingMode easeY,
			double opacityTo,
			[CanBeNull] Action onCompleted,
			bool keepOpacity = true,
			int delayMs = 0,
			FillBehavior fillBehavior = FillBehavior.HoldEnd)
		{
			// A fresh transform replaces any earlier one, so each move starts exactly at (fromX,
			// fromY) whatever ran before.
			TranslateTransform translateTransform = new TranslateTransform(fromX, fromY);
			view.RenderTransform = translateTransform;
			DoubleAnimation xDoubleAnimation = new DoubleAnimation
			{
				To = toX,
				Duration = TimeSpan.FromMilliseconds(ChipsAnimationDurationMs),
				EasingFunction = new ExponentialEase
				{
					EasingMode = easeX,
				},
				BeginTime = TimeSpan.FromMilliseconds(delayMs),
				FillBehavior = fillBehavior
			};
			DoubleAnimation yDoubleAnimation = new DoubleAnimation
			{
				To = toY,
				Duration = TimeSpan.FromMilliseconds(ChipsAnimationDurationMs),
				EasingFunction = new ExponentialEase
				{
					EasingMode = easeY,
				},
				BeginTime = TimeSpan.FromMilliseconds(delayMs),
				FillBehavior = fillBehavior
			};
			// Both axes share the same duration and delay, so they finish together. The callback
			// is attached to X's Completed before X begins, so it is wired in time.
			translateTransform.BeginAnimation(TranslateTransform.YProperty, yDoubleAnimation);
			// A negative opacityTo leaves opacity alone. A fade to a non-zero value eases out, and
			// a fade to zero eases in.
			if (opacityTo >= 0)
			{
				view.AnimateOpacity(
					to: opacityTo,
					durationMs: ChipsAnimationDurationMs,
					ease: new ExponentialEase { EasingMode = opacityTo.IsAlmostZero() == false ? EasingMode.EaseOut : EasingMode.EaseIn },
					fillBehavior: keepOpacity ? FillBehavior.HoldEnd : FillBehavior.Stop,
					delayMs: delayMs);
			}
			if (onCompleted != null)
			{
				xDoubleAnimation.Completed += (s, e) => onCompleted();
			}
			translateTransform.BeginAnimation(TranslateTransform.XProperty, xDoubleAnimation);
		}
		[Pure]
		public Chips.ChipsView CreateChipsView(double chipsAmount)
		{
			// The amount is split into the profile's chip denominations, then grouped into heaps
			// capped by MaxChipHeapsInBet and MaxChipsInHeap.
			return new Chips.ChipsView
			{
				ChipWidth = ViewModel.ChipWidth,
				Chips = ChipHelper.GetChipHeaps(ChipHelper.GetChips(chipsAmount, ViewModel.ReplayerProfile.Chips),
					ViewModel.ReplayerProfile.MaxChipHeapsInBet,
					ViewModel.ReplayerProfile.MaxChipsInHeap)
			};
		}
		/// <summary>
		/// This is used as the completion step when chips go to the pot or back to the seat, so the
		/// stack is empty once the animation ends.
		/// </summary>
		public void SetBetAmountToZero()
		{
			ViewModel.BetAmount = 0;
			ViewModel.ChipsAmount = 0;
		}
		#endregion
	}
}
