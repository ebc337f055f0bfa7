/*
 * Sorts a player's cash-game hand records into four time windows and shows one graph tab for each
 * window that has data. CreateDataByPeriods fills the four lists while holding the report's lock.
 * CreateAndAddGraphsToUI then builds one tab per non-empty list, each with its own
 * WinGraphReportViewModel. InvokeCreateAndAddGraphsToUI runs that UI step through the dispatcher,
 * so the lists must be filled before it is called.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Properties;
using ObteTia;

namespace ZenreVex.DataView
{
    public partial class CashGraphsByPeriods: MaterialTabControl
    {
        readonly Lazy<Style> ManualPopupStyle = new Lazy<Style>(() => (Style)Application.Current.FindResource("ManualPopupStyle"));
    
        /// <summary>
        /// Adds every record to the all-time list and adds it to each shorter window that its age
        /// in days falls under. The windows overlap, so one record can land in several lists.
        /// </summary>
        private void CreateDataByPeriods(PlayerReportData graphData)
        {
            // Holds the report's lock for the whole loop, so other code that takes the same lock
            // cannot change CashDatas while it is being read.
            lock (graphData.LockObject)
            {
                foreach (var graph in graphData.CashDatas)
                {
                    _cashGraphsAllTime.Add(graph);

                    // Age is measured from the current local clock. A record dated in the future
                    // gives a negative age and goes into all four lists.
                    var diff = DateTime.Now - graph.Date;

                    double d = diff.TotalDays;

                    // The three-month test is nested because anything under 92 days is also under
                    // 182. For example, a record 40 days old goes into all-time, six-month and
                    // three-month, but not last-month, because 40 is not under 31.
                    if (d < 182)
                    {
                        _cashGraphsSixMonth.Add(graph);

                        if (d < 92)
                        {
                            _cashGraphsThreeMonth.Add(graph);
                        }
                    }

                    // Kept outside the six-month block, but any age under 31 also passed the 182
                    // test above.
                    if (d < 31)
                    {
                        _cashGraphsLastMonth.Add(graph);
                    }
                }
            }
        }

        /// <summary>
        /// Tabs appear in the order all time, six months, three months, last month. A window with
        /// no records gets no tab, so the control can end up with no tabs at all.
        /// </summary>
        private void CreateAndAddGraphsToUI()
        {
            Background = "#2c2c2c".ToBrush();
            Style = ManualPopupStyle.Value;
            MinWidth = 800;
            MinHeight = 600;

            if (_cashGraphsAllTime.Count > 0)
            {
                var cashGraphAllTime = new WinGraphReportViewModel(_cashGraphsAllTime, false);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.AllTime,
                    Content = new LoadingControl
                    {
                        Content = new ContentControl { Content = cashGraphAllTime },
                        IRequireLoad = cashGraphAllTime,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (_cashGraphsSixMonth.Count > 0)
            {
                var cashGraphSixMonth = new WinGraphReportViewModel(_cashGraphsSixMonth, false);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.SixMonths,
                    Content = new LoadingControl
                    {
                        Content = new ContentControl { Content = cashGraphSixMonth },
                        IRequireLoad = cashGraphSixMonth,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (_cashGraphsThreeMonth.Count > 0)
            {
                var cashGraphThreeMonth = new WinGraphReportViewModel(_cashGraphsThreeMonth, false);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.ThreeMonths,
                    Content = new LoadingControl
                    {
                        Content = new ContentControl { Content = cashGraphThreeMonth },
                        IRequireLoad = cashGraphThreeMonth,
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (_cashGraphsLastMonth.Count > 0)
            {
                var cashGraphLastMonth = new WinGraphReportViewModel(_cashGraphsLastMonth, false);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.LastMonth,
                    Content = new LoadingControl
                    {
                        Content = new ContentControl { Content = cashGraphLastMonth },
                        IRequireLoad = cashGraphLastMonth,
                    }.WithMargin(20, 20, 20, 20)
                });
            }
        }

        /// <summary>
        /// The task argument is not read. The method only passes CreateAndAddGraphsToUI to
        /// DispatcherHelper.Invoke at Normal priority and returns the resulting operation.
        /// </summary>
        private DispatcherOperation InvokeCreateAndAddGraphsToUI(Task task)
        {
            return DispatcherHelper.Invoke(CreateAndAddGraphsToUI, DispatcherPriority.Normal);
        }

        private List<ReportHandData> _cashGraphsAllTime;
        private List<ReportHandData> _cashGraphsSixMonth;
        private List<ReportHandData> _cashGraphsThreeMonth;
        private List<ReportHandData> _cashGraphsLastMonth;
    }
}
