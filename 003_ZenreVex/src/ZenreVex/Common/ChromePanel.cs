/*
 * Lays out its children either as wrapping rows (Horizontal) or as one stacked column (Vertical),
 * and lets the user drag a child to a new position. MeasureOverride stores the row count, the
 * visible child count and the tallest child height in fields that the arrange pass reads, so
 * arranging depends on a measure having run first. In horizontal layout with more than one row,
 * GetSplitForEachRow rebalances the rows and widens items so each row fills the width, and the row
 * holding the selected item is drawn at the bottom. A drag runs from BeginDragging through
 * HandleMouseDragging to CompleteDrag. During it the dragged child follows the mouse through its
 * Margin and passed siblings swap slots with animated margins. At the end the final order is
 * handed to the parent ItemsControl.
 */
namespace ZenreVex.Common
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using global::Common;
using ObteTia;

public class ChromePanel : System.Windows.Controls.Panel
{
    /// <summary>
    /// One entry per child, taken when a drag begins. The shift methods reorder this list so it
    /// follows the current visual order, and each slot's InitialIndex and CurrentIndex record where
    /// the child started and where it is now.
    /// </summary>
    List<ChromeSlot> slots;
    FrameworkElement dragItem;
    /// <summary>
    /// Mouse position in panel coordinates when the drag began. The dragged item's margin is always
    /// the offset from this point.
    /// </summary>
    Point initialDragLocation;
    /// <summary>
    /// The same point in the dragged item's own coordinates, that is, where inside the item it was
    /// grabbed. It is used to test whether the item's edges would leave the panel.
    /// </summary>
    Point initialDragLocationRelativeToDragItemBeginningCoordinates;
    /// <summary>
    /// True from BeginDragging until CompleteDrag. While it is set, mouse moves drive the drag and
    /// new drag starts are ignored.
    /// </summary>
    bool completedMouseDrag;
    /// <summary>
    /// Last mouse position that was applied. Per-move deltas for swap detection are measured from
    /// it, and positions rejected by the bounds test do not update it.
    /// </summary>
    Point oldDragLocation;

    bool dragScrolling;

    /// <summary>
    /// Written by MeasureOverride and read by arrangeHorizontal and its helpers. They hold the
    /// number of wrapped rows, the count of non-collapsed children, and the height of the tallest
    /// child, which every horizontal row uses.
    /// </summary>
    int multiRowCount;
    int visibleInternalChildCount;
    double arrangeMaxHeight;

    public System.Windows.Controls.Orientation Orientation
    {
        [MethodImpl ( MethodImplOptions.NoInlining )]
        get { return (System.Windows.Controls.Orientation) GetValue ( OrientationProperty ); }
        [MethodImpl ( MethodImplOptions.NoInlining )]
        set { SetValue ( OrientationProperty, value ); }
    }

    /// <summary>
    /// Defaults to Horizontal, which selects the wrapping row layout and horizontal drag handling.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register (
        "Orientation", typeof ( System.Windows.Controls.Orientation ), typeof ( ChromePanel ),
        new PropertyMetadata ( System.Windows.Controls.Orientation.Horizontal ) );


    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override void OnVisualChildrenChanged ( DependencyObject visualAdded, DependencyObject visualRemoved )
    {
        // Each added visual gets drag detection enabled through StartDragEvent, and its drag start
        // is routed to item_DragInitiated.
        base.OnVisualChildrenChanged ( visualAdded, visualRemoved );

        // Removals arrive with visualAdded null and need nothing beyond the base handling.
        if ( visualAdded == null ) {
            return;
        }

        StartDragEvent.SetEnabled ( visualAdded, true );
        StartDragEvent.AddDragInitiatedHandler ( visualAdded, item_DragInitiated );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override void OnPreviewMouseLeftButtonUp ( MouseButtonEventArgs e )
    {
        // This runs in the tunnelling preview phase, so the panel sees the release even while the
        // dragged child holds mouse capture.
        base.OnPreviewMouseLeftButtonUp ( e );

        if ( completedMouseDrag ) {
            CompleteDrag ();
        }
    }

    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override void OnPreviewMouseMove ( MouseEventArgs e )
    {
        base.OnPreviewMouseMove ( e );
        // Every move is forwarded. HandleMouseDragging returns at once when no drag is running.
        HandleMouseDragging ( e.GetPosition ( this ) );
    }

    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void item_DragInitiated ( object sender, RoutedEventArgs e )
    {
        // A second drag start while one is running is ignored, so the slot snapshot and grab point
        // stay intact.
        if ( !completedMouseDrag ) {
            BeginDragging ( Mouse.GetPosition ( this ), sender as FrameworkElement );
        }
    }

    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void BeginDragging ( Point initialMouseLocation, FrameworkElement initiatedDragItem )
    {
        dragItem = initiatedDragItem;
        initialDragLocation = initialMouseLocation;
        // Converts the grab point into the item's coordinates, giving the offset of the pointer
        // from the item's top-left corner.
        initialDragLocationRelativeToDragItemBeginningCoordinates = this.TranslatePoint ( initialDragLocation, dragItem );
        oldDragLocation = initialDragLocation;

        completedMouseDrag = true;
        // Slots are captured once per drag from the current layout slots plus margins.
        this.slots = GetSlots ( dragItem );
        // Capture keeps mouse moves and the release flowing through this panel even after the
        // pointer leaves the item.
        dragItem.CaptureMouse ();
        // Draws the dragged item above its siblings. CompleteDrag resets the z-index to 0 when its
        // final animation finishes.
        SetZIndex ( dragItem, 250 );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void CompleteDrag ()
    {
        // Both the button-up handler and HandleMouseDragging may call this, and the guard makes a
        // second call do nothing.
        if ( !completedMouseDrag ) {
            return;
        }
        dragScrolling = true;
        completedMouseDrag = false;
        dragItem.ReleaseMouseCapture ();
        // GetSlots marks exactly the child equal to dragItem as initiator. If no slot matches,
        // First throws.
        ChromeSlot draggedSlot = slots.First ( x => x.IsDragInitiatorSlot );
        // Animates the dragged item from its mouse-following margin to the margin of the slot it
        // ended in.
        var finalslotReorgAnimation =
            AnimateItemMargins ( dragItem, draggedSlot.GetMarginFromInitialBounds () );
        // The reorder waits until the settle animation finishes. Then it passes the start index,
        // final index and final bounds to MoveItem, and clears every child margin, because those
        // margins were offsets from the layout slots of the old order.
        finalslotReorgAnimation.Completed += ( s, a ) => {
            SetZIndex ( dragItem, 0 );
            ParentItemsControl.MoveItem ( draggedSlot.InitialIndex, draggedSlot.CurrentIndex, draggedSlot.Bounds );
            foreach ( FrameworkElement item in Children ) {
                item.Margin = new Thickness ( 0 );
            }
            dragScrolling = false;
        };
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void HandleMouseDragging ( Point currentMouseLocation )
    {
        if ( !completedMouseDrag ) {
            return;
        }
        // If the button is found released during a move, the drag is completed here as well.
        if ( Mouse.LeftButton != MouseButtonState.Pressed ) {
            CompleteDrag ();
        }

        // Change since the last applied position. It bounds the range in which a sibling centre
        // counts as crossed during this one move.
        var deltaLeft = currentMouseLocation.X - oldDragLocation.X;
        var deltaDown = currentMouseLocation.Y - oldDragLocation.Y;
        // Where the dragged item is drawn before this move: its layout slot shifted by its current
        // margin.
        var currentDragItemBounds = GetSlotBoundsFromChild ( dragItem );
        var dragItemNewMargins = default ( Thickness );

        switch ( Orientation ) {
            case System.Windows.Controls.Orientation.Horizontal:
                // Total displacement from the drag start, with the opposite right margin keeping
                // the width. Example: start X 100, mouse X 130 gives Left 30, Right -30, so the
                // item is drawn 30 to the right.
                dragItemNewMargins = new Thickness (
                    left: currentMouseLocation.X - initialDragLocation.X, top: 0,
                    right: initialDragLocation.X - currentMouseLocation.X, bottom: 0 );

                // Example: grabbed 20 from the item's left, item width 60, panel width 300. The
                // test passes only for mouse X above 20 and below 260, so the whole item stays
                // inside.
                bool isMouseWithinPanel = ( currentMouseLocation.X - initialDragLocationRelativeToDragItemBeginningCoordinates.X
                                            > 0 )
                                          &&
                                          ( currentMouseLocation.X + dragItem.ActualWidth - initialDragLocationRelativeToDragItemBeginningCoordinates.X
                                            < ActualWidth );
                // Returning early skips both the margin and the oldDragLocation update, so the
                // item stops at the last accepted position.
                if ( !isMouseWithinPanel ) {
                    return;
                }

                double rightBoundOfDragedItemSlot = currentDragItemBounds.TopRight.X;
                double leftBoundOfDragedItemSlot = currentDragItemBounds.X;

                // Iterates a copy because the shift methods reorder slots. A sibling is shifted
                // when its centre lies between the dragged item's leading edge and that edge plus
                // this move's delta. Example: right edge 100, delta 15, centre 110 satisfies 100 <
                // 110 ≤ 115.
                foreach ( var item in slots.Where ( x => !x.IsDragInitiatorSlot ).ToList () ) {
                    if ( deltaLeft > 0 && rightBoundOfDragedItemSlot < item.BoundsCenter.X &&
                         item.BoundsCenter.X <= rightBoundOfDragedItemSlot + deltaLeft ) {
                        //Item moved to the right
                        ShiftItemRightSideLeft ( item );
                    } else if ( deltaLeft <= 0 && leftBoundOfDragedItemSlot + deltaLeft <= item.BoundsCenter.X &&
                                item.BoundsCenter.X < leftBoundOfDragedItemSlot ) {
                        //Item moved to the left
                        ShiftItemLeftSideRight ( item );
                    }
                }
                break;
            case System.Windows.Controls.Orientation.Vertical:
                dragItemNewMargins = new Thickness (
                    left: 0, top: currentMouseLocation.Y - initialDragLocation.Y,
                    right: 0, bottom: initialDragLocation.Y - currentMouseLocation.Y );

                // Same containment test as the horizontal case, using Y, the item height and the
                // panel height.
                bool isMouseWithinPanel2 = ( currentMouseLocation.Y - initialDragLocationRelativeToDragItemBeginningCoordinates.Y
                                             > 0 )
                                           &&
                                           ( currentMouseLocation.Y + dragItem.ActualHeight - initialDragLocationRelativeToDragItemBeginningCoordinates.Y
                                             < ActualHeight );
                if ( !isMouseWithinPanel2 ) {
                    return;
                }

                double bottomBoundOfDragItemSlot = currentDragItemBounds.BottomRight.Y;
                double topBoundOfDragItemSlot = currentDragItemBounds.Y;

                // Same crossing test on the Y axis, using the bottom edge when moving down and the
                // top edge when moving up.
                foreach ( var item in slots.Where ( x => !x.IsDragInitiatorSlot ).ToList () ) {
                    if ( deltaDown > 0 && bottomBoundOfDragItemSlot < item.BoundsCenter.Y &&
                         item.BoundsCenter.Y <= bottomBoundOfDragItemSlot + deltaDown ) {
                        //Item moved down
                        ShiftItemDownTop ( item );
                    } else if ( deltaDown <= 0 && topBoundOfDragItemSlot + deltaDown <= item.BoundsCenter.Y &&
                                item.BoundsCenter.Y < topBoundOfDragItemSlot ) {
                        //Item moved up
                        ShiftItemUpBottom ( item );
                    }
                }
                break;
        }

        // Applied after the swaps, so the next move's bounds include this displacement.
        dragItem.Margin = dragItemNewMargins;
        oldDragLocation = currentMouseLocation;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private List<ChromeSlot> GetSlots ( FrameworkElement draggedItem )
    {
        // Builds one slot per child in Children order, with both indices equal to that position.
        // Bounds and InitialBounds start equal, and only Bounds changes as swaps happen.
        var tmpSlots = new List<ChromeSlot> ();
        int index = 0;
        foreach ( FrameworkElement child in Children ) {
            tmpSlots.Add (
                new ChromeSlot {
                    InitialIndex = index, CurrentIndex = index, Bounds = GetSlotBoundsFromChild ( child ),
                    InitialBounds = GetSlotBoundsFromChild ( child ), IsDragInitiatorSlot = Equals ( child, draggedItem ), Item = child
                } );
            index++;
        }
        return tmpSlots;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void ShiftItemRightSideLeft ( ChromeSlot item )
    {
        // Moves the item one place earlier by swapping it with the slot just before it in the
        // list. At list index 0 the indexer call would throw.
        item.CurrentIndex--;
        int oldIndex = slots.IndexOf ( item );
        ChromeSlot neighbour = slots [ oldIndex - 1 ];
        neighbour.CurrentIndex++;
        slots.Remove ( item );
        slots.Insert ( oldIndex - 1, item );

        // The item takes the neighbour's left edge and the neighbour moves right by the item's
        // width. Example: neighbour X 0, item X 50 width 40 gives item X 0 and neighbour X 40.
        double leftValue = neighbour.Bounds.X;
        neighbour.Bounds = new Rect (
            x: leftValue + item.Bounds.Width,
            y: neighbour.Bounds.Y,
            width: neighbour.Bounds.Width,
            height: neighbour.Bounds.Height );
        item.Bounds = new Rect (
            x: leftValue,
            y: item.Bounds.Y,
            width: item.Bounds.Width,
            height: item.Bounds.Height );

        // Only the shifted item is animated. The neighbour's new Bounds only update its slot
        // record.
        AnimateItemMargins ( item.Item, item.GetMarginFromInitialBounds () );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void ShiftItemLeftSideRight ( ChromeSlot item )
    {
        // Moves the item one place later by swapping it with the slot just after it in the list.
        // With no later slot the indexer would throw.
        item.CurrentIndex++;
        int oldIndex = slots.IndexOf ( item );
        ChromeSlot neighbour = slots [ oldIndex + 1 ];
        neighbour.CurrentIndex--;
        slots.Remove ( item );
        slots.Insert ( oldIndex + 1, item );

        // The neighbour takes the item's left edge and the item moves right by the neighbour's
        // width. Example: item X 0 width 40, neighbour width 50 gives neighbour X 0 and item X 50.
        double leftValue = item.Bounds.X;
        neighbour.Bounds = new Rect ( leftValue, neighbour.Bounds.Y, neighbour.Bounds.Width, neighbour.Bounds.Height );
        item.Bounds = new Rect ( leftValue + neighbour.Bounds.Width, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height );
        AnimateItemMargins ( item.Item, item.GetMarginFromInitialBounds () );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void ShiftItemDownTop ( ChromeSlot item )
    {
        // Vertical counterpart of ShiftItemRightSideLeft: the item takes the earlier neighbour's
        // top edge and the neighbour moves down by the item's height.
        item.CurrentIndex--;
        int oldIndex = slots.IndexOf ( item );
        ChromeSlot neighbour = slots [ oldIndex - 1 ];
        neighbour.CurrentIndex++;
        slots.Remove ( item );
        slots.Insert ( oldIndex - 1, item );

        double topValue = neighbour.Bounds.Y;
        neighbour.Bounds = new Rect ( neighbour.Bounds.X, topValue + item.Bounds.Height, neighbour.Bounds.Width, neighbour.Bounds.Height );
        item.Bounds = new Rect ( item.Bounds.X, topValue, item.Bounds.Width, item.Bounds.Height );
        AnimateItemMargins ( item.Item, item.GetMarginFromInitialBounds () );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void ShiftItemUpBottom ( ChromeSlot item )
    {
        // Vertical counterpart of ShiftItemLeftSideRight: the neighbour takes the item's top edge
        // and the item moves down by the neighbour's height.
        item.CurrentIndex++;
        int oldIndex = slots.IndexOf ( item );
        ChromeSlot neighbour = slots [ oldIndex + 1 ];
        neighbour.CurrentIndex--;
        slots.Remove ( item );
        slots.Insert ( oldIndex + 1, item );

        double topValue = item.Bounds.Y;
        neighbour.Bounds = new Rect ( neighbour.Bounds.X, topValue, neighbour.Bounds.Width, neighbour.Bounds.Height );
        item.Bounds = new Rect ( item.Bounds.X, topValue + neighbour.Bounds.Height, item.Bounds.Width, item.Bounds.Height );
        AnimateItemMargins ( item.Item, item.GetMarginFromInitialBounds () );
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private FrameworkElement GetOriginalItemSourceFromEvent ( MouseButtonEventArgs e )
    {
        // Walks up the visual tree from the event's original source until it reaches a direct
        // child of this panel. It yields null when the source is not inside any child.
        DependencyObject source = e.OriginalSource as DependencyObject;
        while ( source != null ) {
            if ( Children.Contains ( source as UIElement ) ) {
                break;
            }

            source = VisualTreeHelper.GetParent ( source );
        }

        return source as FrameworkElement;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private Rect GetSlotBoundsFromChild ( FrameworkElement child )
    {
        // Shifts the layout slot by the child's left and top margin to give where the child is
        // drawn, keeping the slot's size. Example: slot X 100 with Left margin 30 gives X 130.
        Rect actualBounds = LayoutInformation.GetLayoutSlot ( child );
        var slotBounds = new Rect (
            x: actualBounds.Left + child.Margin.Left, y: actualBounds.Top + child.Margin.Top,
            width: actualBounds.Width, height: actualBounds.Height );
        return slotBounds;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private AnimationTimeline AnimateItemMargins ( FrameworkElement item, Thickness newMargin )
    {
        // FillBehavior.Stop releases the animated value when the animation ends, so the end margin
        // must be a local value. The callback passed to Animate assigns it.
        var sbAnimation = new ThicknessAnimation {
            To = newMargin,
            Duration = TimeSpan.FromMilliseconds ( 250.0 ),
            FillBehavior = FillBehavior.Stop,
            EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut }
        };

        item.Animate(FrameworkElement.MarginProperty, sbAnimation, () => item.Margin = newMargin);

        // Returned so callers can attach to Completed, as CompleteDrag does.
        return sbAnimation;
    }

    protected virtual ItemsControl ParentItemsControl
    {
        [MethodImpl ( MethodImplOptions.NoInlining )]
        get {
            // Climbs the visual tree from this panel and returns the nearest ItemsControl, or null
            // if there is none.
            DependencyObject parent = this;
            while ( parent != null ) {
                if ( parent is ItemsControl ) {
                    break;
                }
                parent = VisualTreeHelper.GetParent ( parent );
            }
            return parent as ItemsControl;
        }
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override Size MeasureOverride ( Size constraint )
    {
        var size = new Size ();
        // These fields are reset on every pass, because arrange reads whatever the last measure
        // left.
        multiRowCount = 1;
        visibleInternalChildCount = 0;
        arrangeMaxHeight = 0;
        if ( Orientation == System.Windows.Controls.Orientation.Horizontal ) {
            int rowItemCount = 0;
            double currentRowWidth = 0.0;
            double totalRowsMaxWidth = 0.0;

            foreach ( UIElement child in InternalChildren ) {
                if ( child.Visibility == Visibility.Collapsed ) {
                    continue;
                }
                visibleInternalChildCount += 1;

                // Give the child a constraint and measure it
                child.Measure ( constraint );
                // The slot size excludes the margin, which the drag code uses as a display offset.
                Size desiredSlotSize = GetActualSizeFromMeasuredChild ( child );

                if ( arrangeMaxHeight < desiredSlotSize.Height ) {
                    arrangeMaxHeight = desiredSlotSize.Height;
                }

                //Add the size of the child if the size doesn't push the width, otherwise start a new row with the item in it
                if ( currentRowWidth + desiredSlotSize.Width <= constraint.Width || rowItemCount <= 0 ) {
                    currentRowWidth += desiredSlotSize.Width;
                    rowItemCount += 1;
                } else {
                    //Start a new row with current item
                    if ( totalRowsMaxWidth < currentRowWidth ) {
                        totalRowsMaxWidth = currentRowWidth;
                    }

                    currentRowWidth = desiredSlotSize.Width;
                    rowItemCount = 1;

                    multiRowCount += 1;
                }
            }

            // The width is the largest total row width. Every row is as high as the tallest
            // item, so the full height is that height times the number of rows.
            if ( totalRowsMaxWidth < currentRowWidth ) {
                totalRowsMaxWidth = currentRowWidth;
            }

            // Every row is given the tallest item's height.
            size.Height = ( arrangeMaxHeight * multiRowCount );

            // The width is the widest row, capped at the constraint width. With an infinite
            // constraint it is the widest row.
            size.Width = double.IsInfinity ( size.Width ) || double.IsNaN ( size.Width ) || totalRowsMaxWidth < constraint.Width ? totalRowsMaxWidth : constraint.Width;
        } else if ( Orientation == System.Windows.Controls.Orientation.Vertical ) {
            foreach ( UIElement child in InternalChildren ) {
                if ( child.Visibility == Visibility.Collapsed ) {
                    continue;
                }
                visibleInternalChildCount += 1;

                // Give the child a constraint and measure it
                child.Measure ( constraint );
                Size childDesiredConstrainedSize = GetActualSizeFromMeasuredChild ( child );

                // Vertical layout is as wide as the widest child and as tall as all children
                // together.
                if ( size.Width < childDesiredConstrainedSize.Width ) {
                    size.Width = childDesiredConstrainedSize.Width;
                }
                size.Height += childDesiredConstrainedSize.Height;
            }
        }

        return size;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override Size ArrangeOverride ( Size arrangeSize )
    {
        if ( Orientation == System.Windows.Controls.Orientation.Horizontal ) {
            arrangeHorizontal(arrangeSize);
        } else if ( Orientation == System.Windows.Controls.Orientation.Vertical ) {
            ArrangeVertical ( arrangeSize );
        }
        // The panel always claims the full arrange size.
        return arrangeSize;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    protected override Geometry GetLayoutClip ( Size layoutSlotSize )
    {
        // Returning null disables layout clipping, so children offset by drag margins can draw
        // beyond the panel's bounds.
        return null;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private Size GetActualSizeFromMeasuredChild ( UIElement child )
    {
        Thickness childMargin = (Thickness) child.GetValue ( FrameworkElement.MarginProperty );
        var size = new Size ();

        // DesiredSize includes the margin. Subtracting it and clamping at 0 gives the size without
        // the margin.
        size.Height = Math.Max ( 0, child.DesiredSize.Height - childMargin.Top - childMargin.Bottom );
        size.Width = Math.Max ( 0, child.DesiredSize.Width - childMargin.Left - childMargin.Right );
        return size;
    }


    // Returns an array with every width measured
    [MethodImpl ( MethodImplOptions.NoInlining )]
    private double [ ] MeasureRequiredForEachItem ()
    {
        // The array length comes from the last measure. The index counts only non-collapsed
        // children, matching currentLoopIndex in arrangeHorizontal.
        double [ ] itemMeasures = new double [ visibleInternalChildCount ];
        int index = 0;
        foreach ( UIElement child in InternalChildren ) {
            if ( child.Visibility == Visibility.Collapsed ) {
                continue;
            }
            Size size = GetActualSizeFromMeasuredChild ( child );
            itemMeasures [ index ] = size.Width;
            index += 1;
        }

        return itemMeasures;
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void ArrangeVertical ( Size arrangeSize )
    {
        // Stacks visible children top to bottom. Each gets the full arrange width and its
        // margin-free measured height.
        double arrangeHeight = 0;
        foreach ( UIElement child in InternalChildren ) {
            if ( child.Visibility == Visibility.Collapsed ) {
                continue;
            }

            Size size = GetActualSizeFromMeasuredChild ( child );
            child.Arrange ( new Rect ( 0, arrangeHeight, arrangeSize.Width, size.Height ) );
            arrangeHeight += size.Height;
        }
    }


    [MethodImpl ( MethodImplOptions.NoInlining )]
    private void arrangeHorizontal ( Size arrangeSize )
    {
        // Row balancing and bottom alignment apply only when measure produced more than one row. A
        // single row is placed at Y 0 with unmodified widths.
        bool isEvenlySnapping = multiRowCount > 1;
        int rowSplitIndex = 0;
        int [ ] rowSplits = new int [ 0 ];

        var arrangeCursor = new Vector ();
        double [ ] itemMeasures = MeasureRequiredForEachItem ();

        if ( isEvenlySnapping ) {
            // GetSplitForEachRow also widens itemMeasures in place, so the widths used below
            // already include each row's share of spare space.
            rowSplits = GetSplitForEachRow ( arrangeSize.Width, itemMeasures );
            rowSplitIndex = GetRowIndexToAlignHorizontally ( rowSplits );

            if ( Orientation == System.Windows.Controls.Orientation.Horizontal ) {
                // Start low enough that row rowSplitIndex ends on the bottom row. Example: 3 rows
                // of height 30 with the selected item in row 0 start at Y 60. Rows 1 and 2 then go
                // at Y 0 and 30.
                arrangeCursor.Y = ( multiRowCount - 1 - rowSplitIndex ) * arrangeMaxHeight;
            }
        }
        int currentLoopIndex = 0;
        int rowIndex = 0;
        foreach ( UIElement child in InternalChildren ) {
            if ( child.Visibility == Visibility.Collapsed ) {
                continue;
            }

            // A row ends at its recorded split index or at the last visible child.
            bool isLastItemOfRow = isEvenlySnapping
                                   && ( ( rowIndex < rowSplits.Length && rowSplits [ rowIndex ] == currentLoopIndex )
                                        || currentLoopIndex == visibleInternalChildCount - 1 );

            var alignedChildSize = new Size ( itemMeasures [ currentLoopIndex ], arrangeMaxHeight );
            // This will make sure the fitting elements in each row are aligned
            if ( isEvenlySnapping
                 && isLastItemOfRow ) {
                // The last item of a row takes whatever width is left, so every row ends flush
                // with the right edge.
                alignedChildSize.Width = arrangeSize.Width - arrangeCursor.X;
            }

            child.Arrange ( new Rect ( arrangeCursor.X, arrangeCursor.Y, alignedChildSize.Width, alignedChildSize.Height ) );

            arrangeCursor.X += alignedChildSize.Width;
            if ( isLastItemOfRow ) {
                // Break the items where they should be
                if ( rowIndex == rowSplitIndex && Orientation == System.Windows.Controls.Orientation.Horizontal ) {
                    arrangeCursor.Y = 0;
                } else {
                    arrangeCursor.Y += arrangeMaxHeight;
                }
                arrangeCursor.X = 0;
                rowIndex += 1;
            }
            currentLoopIndex += 1;
        }
    }


    // Returns the index of the row that holds the selected item
    [MethodImpl ( MethodImplOptions.NoInlining )]
    private int GetRowIndexToAlignHorizontally ( int [ ] measures )
    {
        // i is the row of the current child. It advances after the child whose index equals that
        // row's last index in measures.
        int i = 0;
        if ( measures.Length > 0 ) {
            int currentRowLoop = 0;

            foreach ( UIElement child in InternalChildren ) {
                if ( child.Visibility == Visibility.Collapsed ) {
                    continue;
                }
                // Returns the row of the first visible child whose IsSelected is true.
                if ( ( bool ) child.GetValue ( Selector.IsSelectedProperty ) == true )
                {
                    // return index of row that has this selected item
                    return i;
                } else if ( i < measures.Length && measures [ i ] == currentRowLoop ) {
                    i += 1;
                }
                currentRowLoop += 1;
            }
        }
        // With no selected child, the last row is chosen. The start offset then becomes 0, and
        // rows keep their natural top-to-bottom order.
        if ( Orientation == System.Windows.Controls.Orientation.Horizontal ) {
            i = multiRowCount - 1; // show bottom
        }
        return i;
    }


    // Returns the index of the last item of every row but the last one and widens
    // the measured items so that each row fills the parent width
    [MethodImpl ( MethodImplOptions.NoInlining )]
    private int [ ] GetSplitForEachRow ( double parentWidth, double [ ] itemMeasures )
    {
        // Greedy filling first records each row's width, item count and spare width per item. The
        // rows are then rebalanced to lower the largest spare width per item, and the best split
        // found is kept.
        double bestMaxExtraWidth = 0;
        int childrenCount = itemMeasures.Length;
        int maxSplits = multiRowCount - 1;

        double totalWidth = 0;
        int totalCount = 0;

        int [ ] splits = new int [ maxSplits ];
        int [ ] bestSplitYet = new int [ maxSplits ];

        int [ ] lineCounts = new int [ multiRowCount ];
        double [ ] lineWidths = new double [ multiRowCount ];
        double [ ] extraWidthPerItem = new double [ multiRowCount ];
        double [ ] bestExtraWidthPerItem = new double [ multiRowCount ];

        int row = 0;

        for ( int itemIdx = 0; itemIdx < childrenCount; itemIdx++ ) {
            // Wrap when the item would overflow and the row already holds counted items. splits
            // stores the index of the row's last item.
            if ( totalWidth + itemMeasures [ itemIdx ] > parentWidth && totalCount > 0 ) {
                lineWidths [ row ] = totalWidth;
                lineCounts [ row ] = totalCount;
                // Spare width per item is clamped at 0 for a row that already overflows.
                double rowExtraWidth = Math.Max ( 0, ( parentWidth - totalWidth ) / totalCount );
                extraWidthPerItem [ row ] = rowExtraWidth;
                splits [ row ] = itemIdx - 1; // we split BEFORE last item..
                if ( bestMaxExtraWidth < rowExtraWidth ) {
                    bestMaxExtraWidth = rowExtraWidth;
                }
                row++;

                totalWidth = itemMeasures [ itemIdx ];
                totalCount = 1;
            } else {
                totalWidth += itemMeasures [ itemIdx ];

                // items without width are not counted
                if ( itemMeasures [ itemIdx ] != 0 ) {
                    totalCount++;
                }
            }
        }

        // When every item fits in one row there are no splits and widths stay unchanged.
        if ( row == 0 ) {
            return new int [ 0 ];
        }

        lineWidths [ row ] = totalWidth;
        lineCounts [ row ] = totalCount;
        double lastRowExtraWidth = ( parentWidth - totalWidth ) / totalCount;
        extraWidthPerItem [ row ] = lastRowExtraWidth;
        if ( bestMaxExtraWidth < lastRowExtraWidth ) {
            bestMaxExtraWidth = lastRowExtraWidth;
        }
        splits.CopyTo ( bestSplitYet, 0 );
        extraWidthPerItem.CopyTo ( bestExtraWidthPerItem, 0 );

        // Move items down to the row with the most spare width while they fit
        while ( true ) {
            // Finds the row with the largest spare width per item. Ties go to the earlier row.
            int worstLine = 0;
            double worstWidth = 0;

            // Walk trough them all in order to find the one faulty line.
            for ( int k = 0; k < multiRowCount; k++ ) {
                if ( worstWidth < extraWidthPerItem [ k ] ) {
                    worstWidth = extraWidthPerItem [ k ];
                    worstLine = k;
                }
            }

            // the first line can not take an item from a line above
            if ( worstLine == 0 ) {
                break;
            }

            // The candidate is the last item of the row above.
            int splitwithPrev = worstLine - 1;
            int prevSplitIndex = splits [ splitwithPrev ];
            double itemWidthToSwap = itemMeasures [ prevSplitIndex ];

            lineWidths [ worstLine ] += itemWidthToSwap;
            // Stop once the moved item would overflow the receiving row.
            if ( lineWidths [ worstLine ] > parentWidth ) {
                break;
            }

            splits [ splitwithPrev ] -= 1;
            lineCounts [ worstLine ] += 1;
            lineWidths [ splitwithPrev ] -= itemWidthToSwap;
            lineCounts [ splitwithPrev ] -= 1;
            extraWidthPerItem [ splitwithPrev ] = ( parentWidth - lineWidths [ splitwithPrev ] )
                                                  / lineCounts [ splitwithPrev ];
            extraWidthPerItem [ worstLine ] = ( parentWidth - lineWidths [ worstLine ] )
                                              / lineCounts [ worstLine ];

            double maxExtraWidth = 0;
            for ( int k = 0; k < multiRowCount; k++ ) {
                if ( maxExtraWidth < extraWidthPerItem [ k ] ) {
                    maxExtraWidth = extraWidthPerItem [ k ];
                }
            }

            // Only a configuration with a strictly smaller maximum spare width replaces the best
            // one found so far.
            if ( maxExtraWidth < bestMaxExtraWidth ) {
                bestMaxExtraWidth = maxExtraWidth;
                splits.CopyTo ( bestSplitYet, 0 );
                extraWidthPerItem.CopyTo ( bestExtraWidthPerItem, 0 );
            }
        }

        // Spread the extra width of each row over its items
        int splitRow = 0;
        // Adds each row's best spare width per item to every item in that row, moving to the next
        // row after each split index.
        for ( int itemIdx = 0; itemIdx < childrenCount; itemIdx++ ) {
            itemMeasures [ itemIdx ] += bestExtraWidthPerItem [ splitRow ];
            if ( splitRow < maxSplits && bestSplitYet [ splitRow ] == itemIdx ) {
                splitRow++;
            }
        }

        return bestSplitYet;
    }
}
}
