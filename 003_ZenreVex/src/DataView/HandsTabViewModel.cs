/*
 * Backs one tab of a hand list. It holds the tab's hands as ReportHandData and keeps them sorted
 * by date, by net won, or by net won plus the all-in EV difference. It exposes them as a lazily
 * built collection for the view, and as id or view lists for the replayer. The three
 * sort-direction properties exclude each other: setting one to a value clears the other two,
 * re-sorts the shared list and rebuilds Hands. Selecting the tab raises Selected, and deselecting
 * it cancels a running load through an externally supplied token source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.Controls;
using ZenreVex.DataView.HandList;
using ZenreVex.DataView.HandsTabs;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;

using System.Windows.Data;

using Common;
using static Common.Workflow;
using Common.CompositeEvents;

namespace ZenreVex.DataView
{
    public class HandsTabViewModel : ObservableObject, IReplayerHandListProvider
    {
        /// <summary>
        /// Backing delegate for Selected; OnSelected invokes it only when at least one handler is
        /// attached.
        /// </summary>
        private Action<HandsTabViewModel> selected;
        public event Action<HandsTabViewModel> Selected
        {
            add { selected += value; }
            remove { selected -= value; }
        }

        private string header;
        public string Header
        {
            get { return header; }
            set
            {
                header = value;
            }
        }

        #region Поля
        /// <summary>
        /// The tab's own hand list; every sort reorders it, and it is the source for both Hands and
        /// the replayer id list.
        /// </summary>
        private readonly List<ReportHandData> reportHandDatas;
        private readonly IFocusedPlayerProvider focusedPlayerProvider;
        #endregion

        #region Свойства
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set from outside the tab; CancelLoading only cancels it while IsLoading is true, and a
        /// null value is tolerated.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource
        {
            get { return cancellationTokenSource; }
            set
            {
                cancellationTokenSource = value;
            }
        }

        private HandsInTabLazyCollection hands;
        /// <summary>
        /// Stays null until one of the sort setters runs Sort, which replaces it with a new
        /// collection over the reordered list.
        /// </summary>
        public HandsInTabLazyCollection Hands
        {
            get
            {
                return hands;
            }

            set
            {
                hands = value;
                RaisePropertyChanged("Hands");
            }
        }

        private ListCollectionView handsView;
        public ListCollectionView HandsView
        {
            get
            {
                return handsView;
            }

            set
            {
                handsView = value;
                RaisePropertyChanged("HandsView");
            }
        }

        private bool isLoaded;
        public bool IsLoaded
        {
            get
            {
                return isLoaded;
            }

            set
            {
                isLoaded = value;
                RaisePropertyChanged("IsLoaded");
            }
        }

        private bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        private string dateTimeForeground;
        public string DateTimeForeground
        {
            get { return dateTimeForeground; }
            set
            {
                dateTimeForeground = value;
                RaisePropertyChanged("DateTimeForeground");
            }
        }

        private ListSortDirection? dateSortDirection;
        public ListSortDirection? DateSortDirection
        {
            get { return dateSortDirection; }
            set
            {
                dateSortDirection = value;
                RaisePropertyChanged("DateSortDirection");
            }
        }

        private ListSortDirection? netWonSortDirection;
        /// <summary>
        /// Setting a direction clears the date and EV sorts first; those setters receive null, so
        /// they only notify and never sort or call back here. Descending is done by negating the
        /// key: amounts 5 and -3 become -5 and 3, so 5 comes first.
        /// </summary>
        public ListSortDirection? NetWonSortDirection
        {
            get { return netWonSortDirection; }
            set
            {
                netWonSortDirection = value;
                RaisePropertyChanged("NetWonSortDirection");

                if (value != null)
                {
                    DatePlayerSortDirection = null;
                    EvNetWonSortDirection = null;

                    if (value == ListSortDirection.Ascending)
                    {
                        Sort(x => x.AmountWon);
                    }
                    else
                    {
                        Sort(x => -x.AmountWon);
                    }
                }
            }
        }

        private ListSortDirection? evNetWonSortDirection;
        /// <summary>
        /// The key is net won plus the all-in EV difference, e.g. won 10 with difference -4 sorts
        /// as 6; descending negates the whole sum.
        /// </summary>
        public ListSortDirection? EvNetWonSortDirection
        {
            get
            {
                return evNetWonSortDirection;
            }

            set
            {
                evNetWonSortDirection = value;
                RaisePropertyChanged("EvNetWonSortDirection");

                if (value != null)
                {
                    DatePlayerSortDirection = null;
                    NetWonSortDirection = null;

                    if (value == ListSortDirection.Ascending)
                    {
                        Sort(x => x.AmountWon + x.AllInEvDiff);
                    }
                    else
                    {
                        Sort(x => -x.AmountWon - x.AllInEvDiff);
                    }
                }
            }
        }

        private ListSortDirection? datePlayerSortDirection;
        public ListSortDirection? DatePlayerSortDirection
        {
            get { return datePlayerSortDirection; }
            set
            {
                datePlayerSortDirection = value;
                RaisePropertyChanged("DatePlayerSortDirection");

                if (value != null)
                {
                    EvNetWonSortDirection = null;
                    NetWonSortDirection = null;

                    // Negated ticks put the latest date first, since a larger tick count becomes a
                    // smaller key.
                    if (value == ListSortDirection.Descending) // new to old
                    {
                        Sort(x => -x.Date.Ticks);
                    }
                    else // old to new
                    {
                        Sort(x => x.Date.Ticks);
                    }
                }
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Acting only on a real change keeps a repeated true from raising Selected again
                // and a repeated false from cancelling again.
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");

                    if (value == false)
                    {
                        CancelLoading();
                    }
                    else
                    {
                        OnSelected();
                    }
                }
            }
        }

        /// <summary>
        /// Starts true; Sort forces it back to true after each re-sort, raising a change only when
        /// it was false.
        /// </summary>
        private bool isScrolledToUp = true;

        public bool IsScrolledToUp
        {
            get { return isScrolledToUp; }
            set { isScrolledToUp = value; RaisePropertyChanged("IsScrolledToUp"); }
        }

        #endregion
        #region Конструкторы

        public HandsTabViewModel(string header, List<ReportHandData> reportHandDatas, IFocusedPlayerProvider iFocusedPlayerProvider)
        {
            // The initial colour is read from the current config; later changes arrive through
            // ChangeBackgroundImpl.
            dateTimeForeground = ConfigHandView.I.InfoColor;

            this.reportHandDatas = reportHandDatas;
            this.focusedPlayerProvider = iFocusedPlayerProvider;

            // Below, the date direction is written to the field, not the property. The date sort
            // therefore shows Descending, but no Sort runs, and Hands stays null until a sort
            // setter is called.
            Header = header;

            // Сортировка
            this.datePlayerSortDirection = ListSortDirection.Descending;

            // Keeps DateTimeForeground in step with every later ConfigHandView change.
            EventAggregator.GetEvent<SingletonChanged<ConfigHandView>>().Subscribe(ChangeBackgroundImpl);
        }

        #endregion

        #region Методы
        /// <summary>
        /// Reorders reportHandDatas by the given key and rebuilds Hands over it. The result of
        /// SortBy is discarded, so the new order has to land in the list itself. Scrolling is reset
        /// to the top after each sort.
        /// </summary>
        private void Sort(Func<ReportHandData, IComparable> sortFunc)
        {
            this.reportHandDatas.SortBy(sortFunc);
            this.Hands = new HandsInTabLazyCollection(reportHandDatas, focusedPlayerProvider);
            if (IsScrolledToUp == false)
                IsScrolledToUp = true;
        }

        private void OnSelected()
        {
            selected?.Invoke(this);
        }

        /// <summary>
        /// Does nothing when no load is running or no token source has been set.
        /// </summary>
        private void CancelLoading()
        {
            // Если во время загрузки списка этот таб перестал быть активным, то отменяем загрузку
            if (IsLoading)
            {
                CancellationTokenSource?.Cancel();
            }
        }

        /// <summary>
        /// Ignores hand. Returns the id of every hand in the tab in its current sort order, each
        /// with a context carrying the focused-player provider.
        /// </summary>
        public List<HandIdViewProps> GetReplayerHandList(Hand hand)
        {
            return reportHandDatas.ToList(a => new HandIdViewProps { HandId = a.HandId, Context = new HandViewContext { IFocusedPlayerProvider = focusedPlayerProvider } });
        }

        public List<HandViewProps> GetReplayerInitialHands(Hand hand)
        {
            // Reads from Hands, so it depends on a sort setter having already built that
            // collection.
            return Hands.ToList(x => x.HandViewProps);
        }

        private void ChangeBackgroundImpl(ConfigHandView config)
        {
            DateTimeForeground = config.InfoColor;
        }

        #endregion
    }
}
