/*
 * Runs a filter against stored hands in the background and shows the matching hands (cases) as
 * they arrive. Each search stops itself after every 50th case by cancelling its own token. The
 * next search resumes from the highest hand id processed so far. The search thread reports through
 * the observer callbacks, which share counters guarded by `_lockObject`, while case rows are added
 * to `Cases` through the dispatcher. A timer tick turns the counters into a progress line, and
 * closing the parent window stops the timer and cancels any running search.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using System.Windows.Threading;

using Common;

using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

using Action = System.Action;
using Filter = ZenreVex.Model.Filter;

namespace ZenreVex.FilterEditor
{
	public partial class TestFilterViewModel : ObservableObject, IFilterCheckObserver, IParentWindowClosingObserver
	{
		#region Fields

		/// <summary>
		/// Number of cases per search batch: a search cancels itself once CasesCount reaches a
		/// multiple of this, such as 50, 100 or 150.
		/// </summary>
		public static int HandsCountChunk = 50;
		public int HandsProcessedCount;
		public CancellationTokenSource CancellationTokenSource;
		private readonly DispatcherTimer progressUpdateTimer;

		private Filter filter;
		public int CasesCount;
		public int OppsCount;

		/// <summary>
		/// Highest hand id seen so far; FindMoreHands only requests hands with a greater id, so
		/// batches do not repeat hands.
		/// </summary>
		public int _lastProcessedHandId;

		public object _lockObject;

		private ObservableCollection<HandHitedTest> cases;

		private ObservableCollection<HandHitedTest> opportunities;

		private bool isSearchingHands;

		private string progressDetails;

		private bool allHandsChecked;

		#endregion

		#region Properties

		public Filter Filter { get => this.filter; set => this.filter = value; }

		public ObservableCollection<HandHitedTest> Cases
		{
			get => this.cases;
			set
			{
				this.cases = value;

				this.RaisePropertyChanged(nameof(Cases));
			}
		}

		public ObservableCollection<HandHitedTest> Opportunities
		{
			get => this.opportunities;
			set
			{
				this.opportunities = value;

				this.RaisePropertyChanged(nameof(Opportunities));
			}
		}

		public bool IsSearchingHands
		{
			get => this.isSearchingHands;
			set
			{
				this.isSearchingHands = value;

				this.RaisePropertyChanged(nameof(IsSearchingHands));
			}
		}

		public string ProgressDetails
		{
			get => this.progressDetails;
			set
			{
				this.progressDetails = value;

				this.RaisePropertyChanged(nameof(ProgressDetails));
			}
		}

		public bool AllHandsChecked
		{
			get => this.allHandsChecked;
			set
			{
				this.allHandsChecked = value;

				this.RaisePropertyChanged(nameof(AllHandsChecked));
			}
		}

		public ICommand FindMoreHandsCommand
		{
			get
			{
				return new RelayCommand(async () =>
				{
					this.IsSearchingHands = true;

					this.CancellationTokenSource = new CancellationTokenSource();

					try
					{
						// A batch ending at its chunk limit surfaces as
						// OperationCanceledException, so AllHandsChecked is set only when a search
						// runs to completion.
						await Task.Factory.StartNew(this.FindMoreHands, this.CancellationTokenSource.Token);
						this.AllHandsChecked = true;
					}
					catch (OperationCanceledException)
					{
					}

					this.IsSearchingHands = false;
				}, this.CanFindMoreHands);
			}
		}

		#endregion

		#region Public Methods and Operators

		public void OnHandProcessed(Hand hand)
		{
			lock (this._lockObject)
			{
				this.HandsProcessedCount++;

				// Keeps the maximum rather than the latest id, since callbacks need not arrive in
				// id order.
				if (this._lastProcessedHandId < hand.IdInDatabase)
				{
					this._lastProcessedHandId = hand.IdInDatabase;
				}
			}
		}

		public void OnCaseFound(Hand hand, string hitedPlayer)
		{
			lock (this._lockObject)
			{
				// Drops cases reported after the batch was cancelled, so no batch exceeds the
				// chunk size.
				if (this.CancellationTokenSource.IsCancellationRequested)
				{
					return;
				}

				this.CasesCount++;
				// For example, the 50th case gives 50 % 50 == 0, which ends the batch after that
				// case is added.
				bool chunkReached = this.CasesCount % HandsCountChunk == 0;
				{
					DispatcherHelper.Invoke(() =>
					{
						// The chunk-ending case is exempt from the cancellation check, because
						// Cancel is called right after this is dispatched and would otherwise drop
						// it.
						if (this.CancellationTokenSource == null || (!chunkReached && this.CancellationTokenSource.IsCancellationRequested))
						{
							return;
						}
						this.Cases.Add(new HandHitedTest
						{
							Hand = hand,
							HitedPlayer = hitedPlayer,
						});
					}, DispatcherPriority.Normal);
				}
				if (chunkReached)
				{
					this.CancellationTokenSource.Cancel();
				}
			}
		}

		public void OnOpportunitiyFound(Hand hand, string hitedPlayer)
		{
			this.OppsCount++;
		}

		private void ProgressUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			// Shows cases/opportunities, the hit percentage and the hands processed; for example,
			// 10 cases of 40 opportunities after 120 hands gives "10/40 (25%) 120". The division
			// is done in double, so zero opportunities does not throw.
			this.ProgressDetails = $@"{this.CasesCount}/{this.OppsCount} ({DoubleExtensions.Rounded((double)this.CasesCount / this.OppsCount * 100, 0)}%) {this.HandsProcessedCount}";
		}

		public void OnParentWindowClosing()
		{
			this.progressUpdateTimer.Stop();
			this.CancellationTokenSource?.Cancel();
		}

		#endregion

		#region Methods

		private bool CanFindMoreHands()
		{
			// The command is disabled while a batch runs and after a full pass over the hands.
			return !this.IsSearchingHands && !this.AllHandsChecked;
		}

		private void FindMoreHands()
		{
			// Passes this instance as the observer and the batch token, so the callbacks above
			// receive the results and can stop the check.
			FilterCheckHelper.CheckHands(
				new FilterCheckProxyConverter().Convert(this.Filter),
				DatabaseService.GetHandsWithIdGreaterThan(this._lastProcessedHandId),
				this,
				this.CancellationTokenSource.Token, 
				Workflow.Get<IRegHelper>(),
				null
			);
		}

		#endregion
	}
}
