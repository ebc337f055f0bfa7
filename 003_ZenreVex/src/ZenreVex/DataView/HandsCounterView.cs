/*
 * Small bordered view that shows one player's hand count for one counter filter. Change
 * notifications are ignored unless both the player and the filter id match, and matching updates
 * are marshalled to the UI dispatcher. A press held for more than half a second, measured from the
 * mouse-down timestamp, reports the counter as checked to the provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;
using Newtonsoft.Json;

namespace ZenreVex.DataView
{
	public partial class HandsCounterManualView : Border
	{
		private readonly HandsCounterCellContent _handsCounter;
		private readonly NicknameRoom _player;
		private readonly HandsCounterDataProvider _provider;
		private TextBlock _textblock;
		private DateTime _mouseDownTime;

		
		private void HandsCounterValueChanged(HandsCounterValueChangedArgs args)
		{
			if (!args.Player.Equals(_player) || args.CounterFilterId != _handsCounter.FilterId)
				return;

			Common.DispatcherHelper.Invoke(() => SetVisibility(args.NewHandsCount), System.Windows.Threading.DispatcherPriority.Normal);
		}

		private void HandsCounterManualView_OnMouseDown()
		{
			_mouseDownTime = DateTime.Now;
		}

		private void HandsCounterManualView_OnMouseUp()
		{
			// Presses of 500 ms or less count as quick clicks and do nothing.
			if ((DateTime.Now - _mouseDownTime).TotalMilliseconds <= 500)
				return;

			_provider.OnCounterChecked(_handsCounter.FilterId, _player);
		}


		private void SetVisibility(int handsCount)
		{
			// A zero count only clears the text and leaves the current visibility alone, while a
			// nonzero count also makes the view visible.
			if (handsCount == 0)
			{
				_textblock.Text = null;
			}
			else
			{
				Visibility = Visibility.Visible;
				_textblock.Text = handsCount.ToString();
			}
		}
	}
}
