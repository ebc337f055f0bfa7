/*
 * Links WPF elements to the logical view objects that produced them through an attached property,
 * and creates or refreshes the visual tree from the logical tree. BuildVisualTree creates each
 * element once, guarded by IsInitialized. It attaches the element to its parent and recurses into
 * the children; for popup logicals, it defers every child after the first to the dispatcher.
 * AddRootViewToParent creates only an unbuilt shell. UpdateVisualTree replaces or refreshes
 * elements flagged RequiresUpdate, prunes views whose logicals are gone, builds newly added
 * children, and recurses through the whole initialized tree.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public static class ManualTreeHelper
    {
        /// <summary>
        /// A null default marks views not created from a logical, and UpdateVisualTree never
        /// removes such views when pruning.
        /// </summary>
        public static readonly DependencyProperty LogicalViewProperty =
            DependencyProperty.RegisterAttached("LogicalView", typeof(FrameworkElementLogical),
                typeof(ManualTreeHelper), new PropertyMetadata(null));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FrameworkElementLogical GetLogicalView(DependencyObject obj)
        {
            return (FrameworkElementLogical)obj.GetValue(LogicalViewProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLogicalView(DependencyObject obj, FrameworkElementLogical value)
        {
            obj.SetValue(LogicalViewProperty, value);
        }

        /// <summary>
        /// Построение визуального дерева, без обновления, только его создание.
        /// </summary>
        /// <param name="cancellactionCondition">Если обьект может сгенерировать отмену асинхронных операций</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FrameworkElement BuildVisualTree(FrameworkElement parentView,
            FrameworkElementLogical logicalElement, Func<bool> cancellactionCondition = null)
        {
            // Already initialized elements return null and are not rebuilt, so queued builds that
            // find their element already built do nothing.
            if (!logicalElement.IsInitialized)
            {
                var rootView = logicalElement.SetProperties(logicalElement.GetRootView());
                logicalElement.RootView = rootView;
                SetLogicalView(rootView, logicalElement);
                 
                // With a logical parent, the parent's AddChild decides where the view goes;
                // without one, only a Grid parent receives it, and otherwise the view stays
                // unattached but is still returned.
                if (logicalElement.Parent != null && parentView != null)
                {
                    logicalElement.Parent.AddChild(parentView, rootView);
                }

                if (logicalElement.Parent == null)
                    (parentView as Grid)?.Children.Add(rootView);

                logicalElement.PopulateRootView(rootView);

                // The first child (the first tab) is built now and later children are queued at
                // Background priority; the cancellation check runs when each queued build
                // executes, so a cancel after scheduling still stops pending builds.
                if (logicalElement is PopupViewLogical)
                {
                    for (var i = 0; i < logicalElement.Children.Count; i++)
                    {
                        var child = logicalElement.Children[i];
                        if (i == 0)
                            BuildVisualTree(rootView, child, cancellactionCondition);
                        else
                        {
                            DispatcherHelper.Invoke(() =>
                            {
                                if (cancellactionCondition != null && cancellactionCondition())
                                    return;

                                BuildVisualTree(rootView, child, cancellactionCondition);
                            }, DispatcherPriority.Background);
                        }
                    }
                }
                else
                {
                    // An InvalidOperationException during this loop is logged and stops the
                    // remaining children, yet the element below is still marked initialized.
                    try
                    {
                        foreach (FrameworkElementLogical child in logicalElement.Children)
                            BuildVisualTree(rootView, child, cancellactionCondition);
                    }
                    catch (InvalidOperationException e)
                    {
                        LogSessions.Main.LogException("In BuildVisualTree on logicalElement.Children enumeration", e);
                    }
                }

                // This is set after the children are built or queued, so queued popup children may
                // still be unbuilt at this point.
                logicalElement.IsInitialized = true;
                return rootView;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FrameworkElement AddRootViewToParent(FrameworkElementLogical   logicalElement,
                                                           FrameworkElement          parentView,
                                                           FrameworkElementLogical   parentViewLogical)
        {
            // Unlike BuildVisualTree, this does not call SetProperties or PopulateRootView and
            // does not set IsInitialized, so a later BuildVisualTree on the same logical still
            // treats it as unbuilt.
            FrameworkElement rootView = logicalElement.GetRootView();
            SetLogicalView(rootView, logicalElement);

            logicalElement.RootView = rootView;
            parentViewLogical.AddChild(parentView, rootView);
            return rootView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildNotInitializedChildren(FrameworkElement parentView, FrameworkElementLogical parentViewLogical, Func<bool> cancellactionCondition = null)
        {
            // Only children not yet built are processed, so repeated calls, for example on each
            // tab selection, build just what remains.
            foreach (var child in parentViewLogical.Children.Where(x => x.IsInitialized == false))
            {
                BuildVisualTree(parentView, child, cancellactionCondition);
                child.IsInitialized = true;
            }
        }

        /// <summary>
        /// Обновление визуального дерева на основе логической модели. RootView не создается по новой, если
        /// RequiresUpdate == false
        /// </summary>
        /// <param name="cancellactionCondition">если обьект может сгенерировать отмену асинхронных операций</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateVisualTree(FrameworkElementLogical logicalElement, Func<bool> cancellactionCondition = null)
        {
            // Becomes true if this element or any descendant had RequiresUpdate set; the value
            // reached so far is returned even when a NullReferenceException is caught.
            bool valCheck = false;
            try
            {
                if (logicalElement.IsInitialized)
                {
                    if (logicalElement.RequiresUpdate)
                    {
                        valCheck = true;
                        // UpdateRootView may return the same element updated in place or a
                        // replacement; a replacement is swapped inside the parent's root view,
                        // which requires a non-null Parent.
                        var newRootView = logicalElement.UpdateRootView(logicalElement.RootView);
                        if (!Equals(newRootView, logicalElement.RootView))
                        {
                            logicalElement.Parent.RemoveChild(logicalElement.Parent.RootView, logicalElement.RootView);
                            logicalElement.Parent.AddChild(logicalElement.Parent.RootView, newRootView);
                            logicalElement.RootView = newRootView;
                            SetLogicalView(newRootView, logicalElement);

                            //Нельзя добавлять в существующий RootView, НЕ РАВНЫЙ ему новый rootView
                            if (logicalElement.Children.Count > 0)
                            {
                                // This is thrown after the swap, so the new view is already
                                // attached, and it is not caught here.
                                throw new NotImplementedException(
                                        "Не реализовано построение дочерних обьектов, если rootView был заменен при апдейте логического элеемнта");
                            }
                        }

                        // ToList takes a snapshot because RemoveChild changes the views being
                        // enumerated; it removes child views whose logical is no longer in
                        // Children.
                        foreach (FrameworkElement view in logicalElement.GetChildrenViews(logicalElement.RootView).ToList()
                                                                     .Where(x => GetLogicalView(x) != null
                                                                                 && !logicalElement.Children.Contains(GetLogicalView(x))))
                            logicalElement.RemoveChild(logicalElement.RootView, view);

                        // Builds children added to the logical since the last build.
                        BuildNotInitializedChildren(logicalElement.RootView, logicalElement, cancellactionCondition);
                    }


                    // Every child is visited whatever this element's flag is; the recursive call
                    // comes before || so short-circuiting never skips a child. The cancellation
                    // condition is not passed down.
                    foreach (FrameworkElementLogical childLogicalElement in logicalElement.Children)
                        valCheck = UpdateVisualTree(childLogicalElement) || valCheck;
                }

                return valCheck;
            }
            catch (NullReferenceException e)
            {
                // Catches only in this call; each recursive call catches its own exceptions and
                // returns its own partial result.
                LogSessions.Hud.LogExceptionUnique("in ManualTreeHelper.UpdateVisualTree", e, null, Gurock.SmartInspect.Level.Warning);
                return valCheck;
            }
        }
    }
}
