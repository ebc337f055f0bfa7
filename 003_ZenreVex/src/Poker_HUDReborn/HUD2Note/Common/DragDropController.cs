/*
 * Runs drag and drop between WPF elements, configured through attached properties. Marking an
 * element as a drag source hooks StartDragEvent handlers. Marking one as a drop target turns on
 * AllowDrop and hooks Drop and DragOver. StartDrag records the window and mouse positions, gets a
 * DragInfo from the source's DataContext through DragDropCastHelper, then runs the blocking
 * DragDrop.DoDragDrop loop. While that loop runs, each target's handlers ask DragDropCastHelper,
 * with the target's own DataContext and the shared DragInfo, whether a drop is allowed and what it
 * does. All drag state lives in static fields. An adorner follows the mouse until the drop, or
 * until DoDragDrop returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Drag-Drop between Data UI concept
    /// 1. Attach IsDragSource to any control that initiats drag.
    /// 2. Attach IsDropTarget to any control that supports drop.
    /// 3. The DataContext of the drag source provides the data that is dragged.
    /// 4. The DataContext of the drop target decides whether the dragged data can be dropped, and what happens when it is dropped.
    /// </summary>

    public class DragDropController
    {
        /// <summary>
        /// Window that holds the drag source. Every adorner position is measured against it, and
        /// its AllowDrop is forced on for the drag and restored afterwards.
        /// </summary>
        static Window initialWindow;
        /// <summary>
        /// Mouse position at drag start relative to the window; subtracting it from the current
        /// position gives how far the mouse has moved.
        /// </summary>
        static Point initialMouseLocationWRTWindow;
        /// <summary>
        /// Mouse position at drag start inside the source element, so the adorner keeps the
        /// cursor's horizontal spot on the element.
        /// </summary>
        static Point initialMouseLocationWRTObject;
        /// <summary>
        /// Data of the drag in progress, set in StartDrag and nulled when DoDragDrop returns;
        /// DragOver and Drop skip their data work while it is null.
        /// </summary>
        static DragInfo dragInfo;
        static bool initialWindowAllowDrop;

        /// <summary>
        /// Created on the first position update of a drag, and detached and nulled by
        /// DestroyDraggedAdorner.
        /// </summary>
        static DraggedAdorner _draggedAdorner;

        /// <summary>
        /// Source element of the latest drag; Drop returns at once while it is null.
        /// </summary>
        static FrameworkElement draggedObject;
        static Point mouseOffset;
        /// <summary>
        /// Makes StartDrag ignore a second start while one drag is still running, for example when
        /// both start handlers fire.
        /// </summary>
        static bool isMouseDown = false;

        /// <summary>
        /// Setting this runs DragSourcePropertyChanged, which hooks the start-drag handlers.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
          "IsDragSource",
          typeof(bool),
          typeof(DragDropController),
          new PropertyMetadata(false, DragSourcePropertyChanged));
        public static bool GetIsDragSource(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDragSourceProperty);
        }
        public static void SetIsDragSource(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragSourceProperty, value);
        }


        /// <summary>
        /// Template for the adorner that follows the mouse; if neither it nor a converter yields a
        /// template, no adorner is shown.
        /// </summary>
        public static readonly DependencyProperty AdornerTemplateProperty = DependencyProperty.RegisterAttached(
          "AdornerTemplate",
          typeof(DataTemplate),
          typeof(DragDropController),
          new PropertyMetadata(null));
        public static DataTemplate GetAdornerTemplate(DependencyObject obj)
        {
            return (DataTemplate)obj.GetValue(AdornerTemplateProperty);
        }
        public static void SetAdornerTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(AdornerTemplateProperty, value);
        }

        /// <summary>
        /// In the change callback, only a change to true wires up drop handling.
        /// </summary>
        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
          "IsDropTarget",
          typeof(bool),
          typeof(DragDropController),
          new PropertyMetadata(false, DropTargetPropertyChanged));
        public static bool GetIsDropTarget(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDropTargetProperty);
        }
        public static void SetIsDropTarget(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropTargetProperty, value);
        }

        /// <summary>
        /// True on the source element while DoDragDrop runs for a drag that has data.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.RegisterAttached(
          "IsDragging",
          typeof(bool),
          typeof(DragDropController),
          new PropertyMetadata(false));
        public static bool GetIsDragging(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDraggingProperty);
        }
        public static void SetIsDragging(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDraggingProperty, value);
        }


        /// <summary>
        /// When set, this converter builds the adorner template from the DragInfo instead of using
        /// AdornerTemplate.
        /// </summary>
        public static readonly DependencyProperty AdornerTemplateConverterProperty = DependencyProperty.RegisterAttached(
            "AdornerTemplateConverter",
            typeof (AdornerTemplateConverter),
            typeof (DragDropController),
            new PropertyMetadata(null)
            );
        public static AdornerTemplateConverter GetAdornerTemplateConverter(DependencyObject obj)
        {
            return (AdornerTemplateConverter)obj.GetValue(AdornerTemplateConverterProperty);
        }
        public static void SetAdornerTemplateConverter(DependencyObject obj, AdornerTemplateConverter value)
        {
            obj.SetValue(AdornerTemplateConverterProperty, value);
        }
        /// <summary>
        /// The converter wins over the fixed template whenever one is attached.
        /// </summary>
        static DataTemplate GetAdornerTemplate(DependencyObject d, DragInfo dragInfo)
        {
            if (GetAdornerTemplateConverter(d) != null)
                return GetAdornerTemplateConverter(d).Convert(dragInfo);
            else
                return GetAdornerTemplate(d);
        }

        /// <summary>
        /// Picks which start event begins a drag: Bubble, the default, uses the drag-initiated
        /// event, and Tunnel uses the preview one. Any other value starts no drag.
        /// </summary>
        public static readonly DependencyProperty RoutingStrategyProperty = DependencyProperty.RegisterAttached(
          "RoutingStrategy",
          typeof(RoutingStrategy),
          typeof(DragDropController),
          new PropertyMetadata(RoutingStrategy.Bubble)
          );
        public static RoutingStrategy GetRoutingStrategy(DependencyObject obj)
        {
            return (RoutingStrategy)obj.GetValue(RoutingStrategyProperty);
        }
        public static void SetRoutingStrategy(DependencyObject obj, RoutingStrategy value)
        {
            obj.SetValue(RoutingStrategyProperty, value);
        }


        //-------------Drop Event-----------------
        static void DropTargetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = d as FrameworkElement;
            if (fe == null)
                return;
            // Elements that are not FrameworkElements are ignored.
            if (object.Equals(e.NewValue, true))
            {
                fe.AllowDrop = true;
                fe.Drop += Drop;
                fe.DragOver += DragOver;
            }
        }

        /// <summary>
        /// Runs on a drop target during the drag. It moves the adorner and sets Effects to Move or
        /// None, depending on whether the target's DataContext accepts the data.
        /// </summary>
        static void DragOver(object sender, DragEventArgs e)
        {
            DraggedAdorner_SetPosition(e.GetPosition(initialWindow));

            {//for CommandParameter data
                var le = sender as FrameworkElement;
                if (dragInfo != null)
                {
                    // Data that depends on the target hears about the element under the mouse
                    // before CanDrop is asked.
                    dragInfo.GetDatasDependantOnDropTarget().ForEach(d=>d.OnDragOver(le));

                    if (!DragDropCastHelper.CanDrop(le.DataContext, dragInfo))
                    {
                        // Handled stays false here, so the event bubbles up to the window's
                        // DragOver.
                        e.Effects = DragDropEffects.None;
                        return;
                    }
                    else
                        e.Effects = DragDropEffects.Move;
                    e.Handled = true;
                }
            }
        }
        static void Drop(object sender, DragEventArgs e)
        {
            // Drops that did not come from a drag started here are ignored.
            if (draggedObject == null)
                return;
            DestroyDraggedAdorner();
            FrameworkElement fe = sender as FrameworkElement;
            if (dragInfo != null)
            {
                // Position relative to the target element.
                dragInfo.DropPoint = e.GetPosition(fe);

                // For a ScrollViewer the point is shifted by the content scroll offsets, so it
                // refers to the scrolled content and not the visible viewport.
                if (fe is ScrollViewer)
                    dragInfo.DropPoint = dragInfo.DropPoint.Shift((fe as ScrollViewer).ContentHorizontalOffset,
                        (fe as ScrollViewer).ContentVerticalOffset);

                // The check is repeated at drop time, because the target may differ from the last
                // DragOver.
                if (DragDropCastHelper.CanDrop(fe.DataContext, dragInfo))
                {
                    DragDropCastHelper.Drop(fe.DataContext, dragInfo);
                    e.Handled = true;
                }
            }
        }



        //-------------Drag Event------------------
        static void DragSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback reads neither the old nor the new value.
            StartDragEvent.SetEnabled(d, true);
            StartDragEvent.AddDragInitiatedHandler(d, OnStartDrag);

            StartDragEvent.AddPreviewDragInitiatedHandler(d, OnStartDragWithLeftMouseDown);
        }

        static void OnStartDrag(object sender, RoutedEventArgs e)
        {
            // Starts the drag only for elements set to Bubble.
            if (GetRoutingStrategy(sender as DependencyObject) != RoutingStrategy.Bubble) return;

            StartDrag(sender.Cast<FrameworkElement>());
            e.Handled = true;
        }
        static void OnStartDragWithLeftMouseDown(object sender, RoutedEventArgs e)
        {
            // Starts the drag only for elements set to Tunnel.
            if (GetRoutingStrategy(sender as DependencyObject) != RoutingStrategy.Tunnel) return;

            StartDrag(sender.Cast<FrameworkElement>());
            e.Handled = true;
        }

        static void StartDrag(FrameworkElement source)
        {
            if (isMouseDown) return;
            else isMouseDown = true;

            draggedObject = source;
            initialWindow = Window.GetWindow(draggedObject);
                
            // The original AllowDrop is saved so it can be restored. Turning it on makes the
            // window raise drag events, which keep the adorner moving anywhere over it.
            initialWindowAllowDrop = initialWindow.AllowDrop;
            initialWindow.AllowDrop = true;
            initialMouseLocationWRTWindow = Mouse.GetPosition(initialWindow);
            initialMouseLocationWRTObject = Mouse.GetPosition(draggedObject);
            // If the source's DataContext yields no data, no drag happens, but AllowDrop and
            // IsDragging are still reset below.
            dragInfo = DragDropCastHelper.GetDragData(draggedObject.DataContext);
            if (dragInfo != null)
            {
                SetIsDragging(draggedObject, true);

                // These handlers sit on the window, the last stop of bubbling drag events, so they
                // only see events that no drop target marked handled.
                initialWindow.DragEnter += InitialContainerDragEnter;
                initialWindow.DragOver += InitialContainerDragOver;
                initialWindow.DragLeave += InitialContainerDragLeave;

                try
                {
                    // Blocks until the user drops or cancels. An exception is logged and the
                    // cleanup below still runs.
                    DragDrop.DoDragDrop(draggedObject, dragInfo, DragDropEffects.All);
                    DestroyDraggedAdorner();
                }
                catch (Exception ex)
                {
                    LogSessions.Main.LogException("in DrapDropController.StartDrag", ex);
                }

                initialWindow.DragEnter -= InitialContainerDragEnter;
                initialWindow.DragOver -= InitialContainerDragOver;
                initialWindow.DragLeave -= InitialContainerDragLeave;

                // Cleared so later DragOver and Drop events do no data work.
                dragInfo = null;
            }
            initialWindow.AllowDrop = initialWindowAllowDrop;
            SetIsDragging(draggedObject, false);

            isMouseDown = false;
        }

        /// <summary>
        /// Entering the window allows every effect and moves the adorner.
        /// </summary>
        static void InitialContainerDragEnter(object sender, DragEventArgs e)
        {
            DraggedAdorner_SetPosition(e.GetPosition(initialWindow));
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }
        /// <summary>
        /// Reached only where no target accepted the data, so the cursor shows that no drop is
        /// possible there.
        /// </summary>
        static void InitialContainerDragOver(object sender, DragEventArgs e)
        {
            DraggedAdorner_SetPosition(e.GetPosition(initialWindow));
            e.Handled = true;
            e.Effects = DragDropEffects.None;
        }
        static void InitialContainerDragLeave(object sender, DragEventArgs e)
        {
            e.Handled = true;
        }



        //--------------Adorner------------------
        static void DraggedAdorner_SetPosition(Point mousePoint)
        {
            // Horizontal offset that puts the adorner's centre under the cursor's spot on the
            // source.
            double x;//to make move of pin to center of adorner
            if (_draggedAdorner == null)
            {
                var d = draggedObject;
                if (d == null || GetAdornerTemplate(d, dragInfo) == null)
                    return;


                // The adorner goes in the layer of the window's content, so its coordinates match
                // those taken against initialWindow.
                var layer = AdornerLayer.GetAdornerLayer(initialWindow.Content as FrameworkElement);
                _draggedAdorner = new DraggedAdorner(
                    draggedObject.DataContext,
                    GetAdornerTemplate(d, dragInfo),
                    draggedObject, layer);
            }
            // Example: the drag started at window (100,50), object (20,10), and the adorner is 60
            // wide. With the mouse now at (130,80), x = 130-100+20-30 = 20. With mouseOffset.Y at
            // 0, y = 80-50+0+15 = 45.
            x = mousePoint.X - initialMouseLocationWRTWindow.X +
                             initialMouseLocationWRTObject.X - _draggedAdorner.ActualWidth/2;
            _draggedAdorner.SetPosition(x,
                                        mousePoint.Y - initialMouseLocationWRTWindow.Y +
                                        mouseOffset.Y + 15);
        }

        /// <summary>
        /// Safe to call more than once, because the second call finds the field already null.
        /// </summary>
        static void DestroyDraggedAdorner()
        {
            if (_draggedAdorner != null)
            {
                _draggedAdorner.Detach();
                _draggedAdorner = null;
            }
        }
    }
}
