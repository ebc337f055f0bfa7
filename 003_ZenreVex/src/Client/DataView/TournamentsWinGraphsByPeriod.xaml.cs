/*
 * Builds a tabbed window of tournament win graphs over four periods. A data-changed handler sorts
 * each tournament summary into all-time, half-year, quarter and month lists by how long ago it
 * started. A build step, run on the dispatcher, then adds one loading tab per nonempty list. Each
 * tab's view and LoadingControl share a TournamentsWinGraphReportViewModel built with the main
 * configured currency. The handler has to fill the lists before the build runs, since the build
 * reads their counts and contents at that moment.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ObteTia;

namespace ZenreVex.DataView
{
    public partial class TournamentsWinGraphsByPeriod : MaterialTabControl
    {
        /// <summary>
        /// The style is looked up by the key ManualPopupStyle only when first read, so the
        /// application resources must hold it by then; FindResource throws if the key is missing.
        /// </summary>
        private readonly Lazy<Style> ManualPopupStyle = new(() => (Style)Application.Current.FindResource(nameof(ManualPopupStyle)));

        /// <summary>
        /// The periods overlap: a summary in the month list is also in the quarter, half-year and
        /// all-time lists.
        /// </summary>
        List<PlayerTournamentSummary> timeToLastMonth = new();
        List<PlayerTournamentSummary> timeToLastQuarter = new();
        List<PlayerTournamentSummary> timeToLastHalfYear = new();
        List<PlayerTournamentSummary> allTimeData = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlayerTournamentSummaries_DataChanged(PlayerTournamentSummaries playerTournamentSummaries)
        {
            double numberOfDaysSinceAdding;

            foreach (PlayerTournamentSummary playerTournamentSummary in playerTournamentSummaries.GetAllSummaries())
            {
                // Age is measured from local now back to DateStart in fractional days. For
                // example, a tournament started 40 days ago goes to the all-time, half-year and
                // quarter lists but not the month list. One started in the future gets a negative
                // age and lands in every list.
                numberOfDaysSinceAdding = (DateTime.Now - playerTournamentSummary.DateStart).TotalDays;
                allTimeData.Add(playerTournamentSummary);

                if (numberOfDaysSinceAdding < 182)
                    timeToLastHalfYear.Add(playerTournamentSummary);
                if (numberOfDaysSinceAdding < 92)
                    timeToLastQuarter.Add(playerTournamentSummary);
                if (numberOfDaysSinceAdding < 31)
                    timeToLastMonth.Add(playerTournamentSummary);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareAndPresentData()
        {
            Background = "#2c2c2c".ToBrush();
            Style = ManualPopupStyle.Value;
            MinWidth = 800;
            MinHeight = 600;

            TournamentsWinGraphReportViewModel tournamentsWinGraphReportViewModelLastQuarter;
            // Tabs are added in the order all time, six months, three months, last month. A period
            // with no summaries gets no tab at all, so the tab count ranges from zero to four.
            if (this.allTimeData.Count > 0)
            {
                TournamentsWinGraphReportViewModel tournamentsWinGraphReportViewModelAllTime = new TournamentsWinGraphReportViewModel(allTimeData, ConfigCurrencies.I.MainCurrency);
                // The LoadingControl gets the same view model both as the view's DataContext and
                // as IRequireLoad, so the object it loads is the one the graph binds to.
                Items.Add(new TabItem
                {
                    Header = Properties.Common.AllTime,
                    Content = new LoadingControl()
                    {
                        Content = new TournamentsWinGraphReportView()
                        {
                            DataContext = tournamentsWinGraphReportViewModelAllTime
                        },
                        IRequireLoad = tournamentsWinGraphReportViewModelAllTime,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (this.timeToLastHalfYear.Count > 0)
            {
                TournamentsWinGraphReportViewModel tournamentsWinGraphReportViewModelSixMonth = new TournamentsWinGraphReportViewModel(timeToLastHalfYear, ConfigCurrencies.I.MainCurrency);
                Items.Add(new TabItem
                {
                    Header = Properties.Common.SixMonths,
                    Content = new LoadingControl()
                    {
                        Content = new TournamentsWinGraphReportView()
                        {
                            DataContext = tournamentsWinGraphReportViewModelSixMonth
                        },
                        IRequireLoad = tournamentsWinGraphReportViewModelSixMonth,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (this.timeToLastQuarter.Count > 0)
            {
                tournamentsWinGraphReportViewModelLastQuarter = new TournamentsWinGraphReportViewModel(timeToLastQuarter, ConfigCurrencies.I.MainCurrency);
                Items.Add(new TabItem
                {
                    Header = Properties.Common.ThreeMonths,
                    Content = new LoadingControl()
                    {
                        Content = new TournamentsWinGraphReportView()
                        {
                            DataContext = tournamentsWinGraphReportViewModelLastQuarter
                        },
                        IRequireLoad = tournamentsWinGraphReportViewModelLastQuarter,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (this.timeToLastMonth.Count > 0)
            {
                TournamentsWinGraphReportViewModel tournamentsWinGraphReportViewModel = new TournamentsWinGraphReportViewModel(timeToLastMonth, ConfigCurrencies.I.MainCurrency);
                Items.Add(new TabItem
                {
                    Header = Properties.Common.LastMonth,
                    Content = (new LoadingControl()
                    {
                        Content = new TournamentsWinGraphReportView { DataContext = tournamentsWinGraphReportViewModel },
                        IRequireLoad = tournamentsWinGraphReportViewModel,
                    }).WithMargin (20, 20, 20, 20)
                });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DispatcherOperation PresentDataOnDispatcher(Task task)
        {
            // Hands the build to DispatcherHelper at Normal priority, because the tab controls it
            // creates belong to the window's dispatcher thread. The returned DispatcherOperation
            // lets the caller track that work.
            return DispatcherHelper.Invoke(new Action(PrepareAndPresentData), DispatcherPriority.Normal);
        }
    }
}
