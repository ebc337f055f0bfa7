/*
 * Slides board cards in and out when the view model raises its street animation events, and keeps
 * the replayer's size in the config and the view model. Once a non-null model arrives as
 * DataContext, its two events drive the handlers below. A flop moves three cards; any other street
 * moves the single card whose index is the street's numeric value minus one. The reverse animation
 * then removes cards from the view model's BoardCards.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Poker;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Animation;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Interaction logic for ReplayingHandView.xaml
	/// </summary>
	public partial class ReplayingHandView
	{

		#region Events & Handlers

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			//if we bind to DataContext, start listening to the changes in the events of the replaying hand model
			if (e.Property.Name == "DataContext" && this.ViewModel != null)
			{
				this.ViewModel.StreetCardsAnimated += OnStreetCardsAnimated;
				this.ViewModel.StreetCardsBackAnimated += OnStreetCardsBackAnimated;
			}
		}

		private void OnStreetCardsAnimated(Poker.Streets street)
		{
			try
			{
				if (street == Poker.Streets.Flop)
				{
					for (int i = 0; i < 3; i++)
					{

						UIElement item = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex(i).Cast<UIElement>();

						item.Opacity = 0;

						// Each flop card is shifted by 0.75 card widths per index, so with a width
						// of 40 the third card (i = 2) gets -60 and the first gets 0.
						item.AnimateTranslate(-(ViewModel.BoardCardWidth * 0.75 * i), 0, 0, 0, EasingMode.EaseOut, EasingMode.EaseOut, 1, null, 200, true, 0, 0);
					}
				}
				else
				{
					// The card index is the street's numeric value minus one.
					UIElement item = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex((int)street - 1).Cast<UIElement>();

					item.Opacity = 0;

					item.AnimateTranslate(-(ViewModel.BoardCardWidth * 0.75), 0, 0, 0, EasingMode.EaseOut, EasingMode.EaseOut, 1, null, 200, true, 0, 0);
				}
			}
			catch (Exception e)
			{
				// Failures are only logged, so a missing container does not escape the handler.
				LogSessions.Replayer.LogException("in ReplayingHandView.OnStreetCardsAnimated", e);
			}
		}

		private void OnStreetCardsBackAnimated(Poker.Streets street)
		{
			if (street == Poker.Streets.Flop)
			{
				for (int i = 0; i < 3; i++)
				{
					UIElement item = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex(i).Cast<UIElement>();

					// PostProcess is passed as the callback, so BoardCards is cleared only after
					// the flop cards move back.
					item.AnimateTranslate(0, 0, -(ViewModel.BoardCardWidth * 0.75 * i), 0, EasingMode.EaseOut, EasingMode.EaseOut, 0, PostProcess, 200, true, 0, 50);
				}
			}
			else
			{
				UIElement item = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex((int)street - 1).Cast<UIElement>();

				item.AnimateTranslate(0, 0, -(ViewModel.BoardCardWidth * 0.75), 0, EasingMode.EaseOut, EasingMode.EaseOut, 0, () =>
				{
					// Keeps the first (int)street - 1 cards, dropping the card just animated and
					// any cards after it.
					this.ViewModel.BoardCards = this.ViewModel.BoardCards.Take((int)street - 1).ToList();
				}, 200, true, 0, 50);
			}

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReplayingHandView_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			ReplayerHandViewModel viewModel = this.ViewModel;

			// Skips the update until the grid has a positive width and a view model is bound.
			if (ReplayerHandViewRootGrid == null || !(ReplayerHandViewRootGrid.ActualWidth > 0) || viewModel == null)
			{
				return;
			}

			// Mini and full replayers keep separate saved widths.
			if (viewModel.IsMini)
			{
				ConfigReplayer.I.MiniReplayerWidth = this.ActualWidth;
			}
			else
			{
				ConfigReplayer.I.ReplayerWidth = this.ActualWidth;
			}

			ConfigReplayer.I.Save();

			viewModel.ReplayerSize = new Size(this.ActualWidth, this.ActualHeight);
		}

		#endregion


		#region Public Properties

		public ReplayerHandViewModel ViewModel => (ReplayerHandViewModel)this.DataContext;

		#endregion


		#region Others

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PostProcess()
		{
			this.ViewModel.BoardCards = null;
		}

		#endregion

	}
}
