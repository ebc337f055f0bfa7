/*
 * Opens a stat popup window and builds its WPF views from a tree of logical view objects, keeping
 * startup cheap by building only what is needed first. OpenMainPopup creates the window-level and
 * table-level logicals, configures the window, and calls InitializePopup before showing it.
 * InitializePopup attaches the tab control and empty tab shells, builds the selected tab at once,
 * and queues the stat page items of the other tabs on the dispatcher at Background priority. When
 * the user switches tabs, UpdateOnTabSelected builds any page children of that tab that are still
 * unbuilt.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public class ManualPopupHelper
    {
        /// <summary>
        /// Opens Main popup.
        /// Returns null if the popup has no stat pages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window OpenMainPopup(StatisticsViewData data, StatisticsViewContext context,
                                    PopupProfile popupProfile,
                                    int firstSelectedTabIndex = 0)
        {
            // With no stat pages, no window is created and null is returned, so callers must check
            // the result.
            if (popupProfile.Popup.StatPages.Count == 0)
            {
                LogSessions.Main.LogWarning("Trying to open popup with StatPages.Count == 0");
                return null;
            }

            MainPopupLogical tableViewLogical = new MainPopupLogical(data, context, popupProfile);
            PopupWindowLogical windowViewLogical = new PopupWindowLogical(tableViewLogical)
            {
                PinOnMoved = false
            };
            // GetRootView of the window logical must return a Window or this cast throws; the
            // value returned by ToForceGCOnClosed is the window used from here on.
            var window = ((Window)windowViewLogical.GetRootView())
                            .ToForceGCOnClosed(GCHelper.CollectAndLog);

            window.Title = data.Nickname;

            // Storing the window as RootView lets later updates reach it through Parent.RootView
            // when they swap child views.
            windowViewLogical.RootView = window;

            // Links the window to its logical so GetLogicalView(window) can find it.
            ManualTreeHelper.SetLogicalView(window, windowViewLogical);

            SaveNotesInWindowHelper.SetEnabled(window, true);
            SaveNotesInWindowHelper.SetPlayer(window, data.Psd.Player);

            WindowPositionHelper.SetToOpenNearMouseToFitMonitor(window, -50, -75);

            PopupHelper.SetIsMainPopup(window, true);

            PopupHelper.SetPlayer(window, data.Player);
            // Runs before Show, so the selected tab is built when the window first appears; the
            // other tabs' pages are only queued and build afterwards.
            InitializePopup(window, windowViewLogical, tableViewLogical, firstSelectedTabIndex);
            // DataContext is read when the window closes, not now; if ColorMarkerDialog is null,
            // nothing happens.
            window.Closing += (s, e) => ((MainPopupViewModel)tableViewLogical.RootView.DataContext).ColorMarkerDialog?.OnParentWindowClosing();

            window.Topmost = true;
            window.Show();

            return window;
        }

        /// <summary>
        /// Returns the popup's root view, which must be a TabControl. firstSelectedTabIndex must be
        /// a valid index into both popupViewLogical.Children and the tab control's Items, which are
        /// assumed to line up index by index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FrameworkElement InitializePopup(FrameworkElement parentView,
            FrameworkElementLogical parentViewLogical,
            FrameworkElementLogical popupViewLogical, int firstSelectedTabIndex = 0)
        {
            FrameworkElement rootView = ManualTreeHelper.AddRootViewToParent(popupViewLogical, parentView, parentViewLogical);

            TabControl popupTabControl = (TabControl)rootView;
            // The selected item is passed on even when it is not a TabItem; UpdateOnTabSelected
            // ignores a null tab.
            popupTabControl.SelectionChanged += (s, e) =>
                                                {
                                                    UpdateOnTabSelected(popupTabControl.SelectedItem.Cast<TabItem>());
                                                };

            // Only shells are created here: each tab view and its first child's view are attached,
            // but their contents are not built.
            foreach (FrameworkElementLogical child in popupViewLogical.Children)
            {
                var childRootView = ManualTreeHelper.AddRootViewToParent(child, rootView, popupViewLogical);
                if (child.FirstChild != null)
                {
                    ManualTreeHelper.AddRootViewToParent(child.FirstChild, childRootView, child);
                }
            }

            var firstChild = popupViewLogical.Children[firstSelectedTabIndex];
            // The selected tab's page is built synchronously into its tab item.
            ManualTreeHelper.BuildVisualTree(rootView.Cast<ItemsControl>().Items[firstSelectedTabIndex] as FrameworkElement,
                                             firstChild.FirstChild);

            // Example: with three tabs and index 1, tab 1 is already built, and every page item of
            // tabs 0 and 2 is queued as its own Background build so the UI stays responsive.
            for (int i = 0; i < popupViewLogical.Children.Count; i++)
            {
                if (i == firstSelectedTabIndex)
                    continue;

                var statPageViewLogical = popupViewLogical.Children[i].FirstChild.Cast<StatPageViewLogical>();
                // Tabs whose first child does not give a StatPageViewLogical are skipped, as are
                // indices that have no matching tab item.
                if (statPageViewLogical != null && popupTabControl.Items.Count > i)
                {
                    var tabitemView = popupTabControl.Items[i].Cast<TabItem>().Content.Cast<FrameworkElement>();
                    foreach (FrameworkElementLogical statPageItemLogical in statPageViewLogical.Children)
                    {
                        DispatcherHelper.Invoke(() =>
                                                ManualTreeHelper.BuildVisualTree(tabitemView, statPageItemLogical),
                                                DispatcherPriority.Background);
                    }
                }
            }

            return rootView;
        }

        /// <summary>
        /// Непосредственно инициализирует таб
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void UpdateOnTabSelected(TabItem tabItem)
        {
            // A null tab is ignored.
            if (tabItem != null)
            {
                var statPageLogical = ManualTreeHelper.GetLogicalView(tabItem).FirstChild.Cast<StatPageViewLogical>();
                if (statPageLogical != null)
                {
                    var statPageRootView = (FrameworkElement)tabItem.Content;
                    // Normal priority is higher than the Background priority used for preloading,
                    // so the selected tab's missing pages are built before pending background
                    // work; queued builds for pages already built then return null without doing
                    // anything.
                    DispatcherHelper.Invoke(() => ManualTreeHelper.BuildNotInitializedChildren(statPageRootView, statPageLogical),
                                            DispatcherPriority.Normal);
                }
            }
        }
    }
}
