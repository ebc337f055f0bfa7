/*
 * Extension methods that make a WPF element show a popup window while hovered. Each method hands a
 * PopupTreeController the element, a factory lambda that builds and configures a PopupWindow, and
 * a hover delay from ConfigStatsPopupGeneral that depends on whether the element is in the HUD.
 * Because a factory is passed rather than a window, the popup content is built anew each time the
 * controller invokes it. Every method returns the element it was given, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public static class PopupOnHoverHelper
    {
        /// <summary>
        /// Attaches a preflop diagram popup; dx and dy go straight to the PopupWindow constructor,
        /// with -1 as their default. Context must be non-null because IsHud is read at attach time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T WithPreflopDiagramOnHover<T>(
            this T el,
            PreflopDiagramOptions diagram,
            StatisticsViewData data,
            StatisticsViewContext context,
            bool vsHero = false,
            int betSizingId = 0,
            bool? isRaiseDiagram = null,
            double dx = -1,
            double dy = -1,
            bool[] preflopRange = null)
            where T : UIElement
        {
            // The diagram view and its scroll viewer are built inside the lambda, so changes to
            // data seen by the view apply to later popups, while the hover delay is fixed now.
            new PopupTreeController(
                el,
                () => new PopupWindow(dx, dy)
                {
                    Content = new PreflopDiagramViewLogical(
                        diagram, data, context, vsHero, betSizingId, isRaiseDiagram, preflopRange
                    ).GetRootView().PackedIntoDarkScrollViewer()
                }.ToMoveWindowByLeftMouse()
                    .ToPinOnRightClick()
                    .ToCloseOnLeftClick(),
                ConfigStatsPopupGeneral.HoverDelay(context.IsHud));
            return el;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T WithPostflopDigramOnHover<T>(
            this T el, PostflopDiagramDataProxy data, StatisticsViewContext context,
            IFocusedPlayerProvider iFocusedPlayerProvider, List<NoteGroup> noteGroups,
            int filterId, IEnumerable<HandGrouped> handsGrouped = null)
            where T : UIElement
        {
            // A null proxy attaches nothing and the element comes back unchanged.
            if (data != null)
            {
                // The hand list passed to the view is a lazy Select over handsGrouped, so
                // HandViewProps objects are created only when the view enumerates them; a null
                // handsGrouped yields null.
                new PopupTreeController(
                    el,
                    () => new PopupWindow(5, 5)
                    {
                        Content = new PostflopDiagramLargeView(data, iFocusedPlayerProvider, noteGroups, context,
                                handsGrouped?.NotNull().Select(
                                    x => HandViewProps.Create(x.Hand).Player(iFocusedPlayerProvider).Group(x.Group)
                                          .NoteGroups(noteGroups).Filter(filterId).Build()), 0)
                            .PackedIntoDarkScrollViewer()
                    }.ReduceHeightToFitWorkingArea()
                        .ToMoveWindowByLeftMouse()
                        .ToCloseOnLeftClick()
                        .ToPinOnRightClick(),
                    ConfigStatsPopupGeneral.HoverDelay(context.IsHud));
            }

            return el;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T WithHandListOnHover<T>(this T el, List<HandIdViewProps> hands,
            bool isHud = false, Action onClosed = null, Action onLoaded = null) where T : UIElement
        {
            if (hands != null)
            {
                new PopupTreeController(
                    el,
                    () =>
                    {
                        // Unlike the diagram popups, this window also pins itself once it is
                        // moved.
                        var popupWindow = PopupWindow.CreateHandsListPopup(
                                HandListView.Create(hands).RestrictHeight())
                            .ReduceHeightToFitWorkingArea()
                            .ToMoveWindowByLeftMouse()
                            .ToPinOnRightClick()
                            .ToPinOnMoved()
                            .ToCloseOnLeftClick();
                        // Handlers are added to each window the factory creates, so onClosed and
                        // onLoaded run once for every popup instance.
                        if (onClosed != null)
                            popupWindow.Closed += (s, e) => onClosed();
                        if (onLoaded != null)
                            popupWindow.Loaded += (s, e) => onLoaded();

                        return popupWindow;
                    },
                    ConfigStatsPopupGeneral.HoverDelay(isHud));
            }

            return el;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T WithPopupOnHover<T>(this T el, FrameworkElement contentView, bool isHud) where T : FrameworkElement
        {
            // The same contentView instance is assigned as Content to every window this factory
            // creates, whereas the other methods build a new view per popup.
            new PopupTreeController(
                el,
                () => new PopupWindow(5, 5)
                {
                    Content = contentView
                }.ReduceHeightToFitWorkingArea()
                 .ToMoveWindowByLeftMouse()
                 .ToPinOnRightClick()
                 .ToPinOnMoved()
                 .ToCloseOnLeftClick(),
                ConfigStatsPopupGeneral.HoverDelay(isHud));
            
            // The element is returned so the call can be chained.
            return el;
        }
    }
}
