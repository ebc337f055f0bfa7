/*
 * Feeds a bindable indicator from auto-imported hands: a hand count, an hourly rate, an active
 * flag and visibility. OnHandAutoImported runs under syncObj and ignores hands without the hero or
 * hands that arrive while the worker is stopped. The first counted hand starts a dispatcher timer,
 * and its ticks call OnUpdateTimerTIck. The stopwatch runs only while IsActive is true, so Speed
 * is hands per hour of active time. The timer clears IsActive once no hand has arrived within
 * InactiveIntervalMs.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

using Common;

using Gurock.SmartInspect;

using ZenreVex.ParseAndProcess;


namespace ZenreVex.Import
{
	public partial class PlayedHandsIndicatorViewModel : ObservableObject
	{
		#region Constructors

		static PlayedHandsIndicatorViewModel()
		{
			// 150 000 ms is 2.5 minutes of silence before the indicator goes inactive, checked
			// every 30 000 ms.
			InactiveIntervalMs = 1000 * 150;
			UpdateTimerIntervalMs = 1000 * 30; // in ms
		}

		#endregion


		#region Fields

		private DispatcherTimer timerUpdate;

		private bool isVisible;
		private bool isActive;

		public static int InactiveIntervalMs;
		public static int UpdateTimerIntervalMs;

		private bool isInitialized;
		private string toolTip;
		private int handsPlayed;
		private double speed;
		private DateTime autoImportStarted;
		DateTime lastHandPlayed;
		private readonly Stopwatch sw = new Stopwatch();

		public bool FirstHandPlayed;

		private readonly object syncObj = new object();
		private AutoImportWorker autoImportWorker;

		#endregion


		#region Public Properties

		public bool IsVisible
		{
			get { return isVisible; }
			set
			{
				isVisible = value;
				RaisePropertyChanged("IsVisible");
			}
		}

		public bool IsActive
		{
			get { return isActive; }
			set
			{
				// Only real transitions touch the stopwatch, so setting the same value twice
				// neither restarts nor stops it, and Elapsed adds up across active periods only.
				if (!isActive && value)
				{
					sw.Start();
				}

				if (isActive && !value)
				{
					sw.Stop();
				}

				isActive = value;
				RaisePropertyChanged("IsActive");
			}
		}

		public string ToolTip
		{
			get { return toolTip; }
			set
			{
				toolTip = value;
				RaisePropertyChanged("ToolTip");
			}
		}

		public int HandsPlayed
		{
			get { return handsPlayed; }
			set
			{
				handsPlayed = value;
				RaisePropertyChanged("HandsPlayed");
			}
		}

		public double Speed
		{
			get { return speed; }
			set
			{
				speed = value;
				RaisePropertyChanged("Speed");
			}
		}

		#endregion


		#region Public Methods

		public void OnHandAutoImported(Hand hand)
		{
			lock (syncObj)
			{
				if (!hand.HasHero)//не учитываем руки не с героем (при мультитейбле)
				{
					return;
				}
				if (!AutoImportWorker.IsStarted)
				{
					return;
				}
				// The timer is wired and started once, on the first counted hand, when
				// FirstHandPlayed is still false.
				if (!FirstHandPlayed)
				{
					autoImportStarted = DateTime.Now;
					FirstHandPlayed = true;
					timerUpdate.Interval = TimeSpan.FromMilliseconds(UpdateTimerIntervalMs);
					timerUpdate.Tick += timerUpdate_Tick;
					timerUpdate.Start();
				}

				lastHandPlayed=DateTime.Now;
				++HandsPlayed;
				// IsActive is set after this line, so on the first hand the stopwatch has not
				// started and Speed is 0. Example: 10 hands over 0.25 active hours gives 40.
				Speed = sw.Elapsed.TotalSeconds>0.5?Math.Round(HandsPlayed/sw.Elapsed.TotalHours) : 0;//не прыгаем при старте индикатора
				IsActive = true;
				IsVisible = true;
			}
		}

		public void OnUpdateTimerTIck()
		{
			lock (syncObj)
			{
				// Going inactive stops the stopwatch, so idle time after 150 s does not dilute
				// Speed.
				if ((DateTime.Now - lastHandPlayed).TotalMilliseconds >= InactiveIntervalMs)
				{
					IsActive = false;
				}
			}
		}

		#endregion

		private void timerUpdate_Tick(object sender, EventArgs e)
		{
			OnUpdateTimerTIck();
		}
	}
}
