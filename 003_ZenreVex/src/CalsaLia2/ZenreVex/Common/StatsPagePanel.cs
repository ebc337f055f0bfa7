/*
 * Lays out child elements at their natural size and then moves them apart until no two overlap.
 * MeasureOverride measures each child, wraps it in an ElementSlot, and calls Rearrange, which
 * repeatedly collects every overlapping pair and moves one member of each pair. The Slots list
 * built during measuring is the state that ArrangeOverride later reads, so arranging relies on a
 * measure pass having filled it first. MinGapBetweenElements adds spacing to every move.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Common
{
    public partial class StatsPagePanel : Panel
    {
        /// <summary>
        /// Filled by MeasureOverride and read by ArrangeOverride; each ElementSlot holds a child
        /// and its computed rectangle.
        /// </summary>
        public List<ElementSlot> Slots;

        public static readonly DependencyProperty MinGapBetweenElementsProperty = DependencyProperty.Register("MinGapBetweenElements", typeof(double), typeof(StatsPagePanel), new PropertyMetadata(2.0));

        public double MinGapBetweenElements
        {
            get { return (double)GetValue(MinGapBetweenElementsProperty); }
            set { SetValue(MinGapBetweenElementsProperty, value); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Replacing the available size with infinity lets each child report its unconstrained
            // desired size, whatever space the parent offers.
            availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
            Slots.Clear();

            foreach (FrameworkElement element in Children)
            {
                element.Measure(availableSize);
                Slots.Add(new ElementSlot(element));
            }

            Rearrange(Slots);

            if (Slots.Count <= 0)
                return new Size();

            // The reported size is the far right and bottom edge of all slots measured from the
            // origin, so the space to the left of or above the first slot is included.
            var width = Slots.Max(x => x.Bounds.X + x.Bounds.Width);
            var height = Slots.Max(x => x.Bounds.Y + x.Bounds.Height);

            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (var slot in Slots)
            {
                // Each rectangle is moved left and up by the child's left and top margins, and its
                // size grows by the same amounts.
                slot.Element.Arrange(new Rect(slot.Bounds.X - slot.Element.Margin.Left, slot.Bounds.Y - slot.Element.Margin.Top,
                    slot.Bounds.Width + slot.Element.Margin.Left, slot.Bounds.Height + slot.Element.Margin.Top));
            }

            return finalSize;
        }

        private void Rearrange(List<ElementSlot> slots)
        {
            var intersections = GetIntersections(slots);
            // Moves inside one pass change the shared ElementSlot objects right away, so later
            // pairs in the same pass see the updated bounds; the loop ends only when a fresh scan
            // finds no overlaps.
            while (intersections.Count > 0)
            {
                foreach (var intersection in intersections)
                    TryToFix(intersection);

                intersections = GetIntersections(slots);
            }
        }

        private List<IntersectingPair> GetIntersections(List<ElementSlot> slots)
        {
            var all = new List<IntersectingPair>();
            // Compares each unordered pair once (j starts after i), so n slots need n(n-1)/2 tests
            // per scan.
            for (int i = 0; i < slots.Count; i++)
            {
                var current = slots[i];
                for (int j = i + 1; j < slots.Count; j++)
                {
                    if (slots[j].Bounds.IntersectsWith(current.Bounds))
                        all.Add(new IntersectingPair { Slots = new List<ElementSlot> { current, slots[j] } });
                }
            }

            return all;
        }

        private void TryToFix(IntersectingPair pair)
        {
            var movingVector = GetMovingVector(pair.Slots[0], pair.Slots[1]);
            movingVector.Slot.Bounds = movingVector.Slot.Bounds.Shift(movingVector.Vector.X, movingVector.Vector.Y);
        }

        private MovingVector GetMovingVector(ElementSlot first, ElementSlot second)
        {
            // Each offset vector is how far the overlap's top-left corner lies from one
            // rectangle's top-left corner. Its larger component decides whether the other
            // rectangle is pushed sideways or downward.
            var intersection = first.Bounds.GetIntersectionWith(second.Bounds);

            var firstVector = new Vector(intersection.X - first.Bounds.X, intersection.Y - first.Bounds.Y);
            var secondVector = new Vector(intersection.X - second.Bounds.X, intersection.Y - second.Bounds.Y);

            var all = new List<MovingVector>();

            if (secondVector.X >= secondVector.Y)
            {
                // Example: first is (0,0,10,10), second is (5,2,10,10), and the gap is 2. The
                // overlap starts at (5,2), so secondVector is (0,0). Because X >= Y, first moves
                // right by 15-0+2 = 17.
                all.Add(new MovingVector { Slot = first, Vector = new Vector(second.Bounds.Right - first.Bounds.Left + MinGapBetweenElements, 0) });
            }
            else
            {
                all.Add(new MovingVector { Slot = first, Vector = new Vector(0, second.Bounds.Bottom - first.Bounds.Top + MinGapBetweenElements) });
            }

            if (firstVector.X >= firstVector.Y)
            {
                // In the same example, firstVector is (5,2), so second moves right by 10-5+2 = 7.
                all.Add(new MovingVector { Slot = second, Vector = new Vector(first.Bounds.Right - second.Bounds.Left + MinGapBetweenElements, 0) });
            }
            else
            {
                all.Add(new MovingVector { Slot = second, Vector = new Vector(0, first.Bounds.Bottom - second.Bounds.Top + MinGapBetweenElements) });
            }

            // The two candidates are compared by squared length, which in the example is 49
            // against 289.
            return all.WithMinValue(x => x.Vector.LengthSquared);
        }
    }

    public partial class ElementSlot
    {
        public FrameworkElement Element;
        public Rect Bounds;

        public override string ToString()
        {
            return Bounds.ToString();
        }
    }

    public class MovingVector
    {
        public ElementSlot Slot;
        public Vector Vector;

        public override string ToString()
        {
            return $"{Vector.X},{Vector.Y}";
        }
    }

    public class IntersectingPair
    {
        public List<ElementSlot> Slots;

        public override string ToString()
        {
            return $"{Slots[0].ToString()} x {Slots[1].ToString()}";
        }
    }
}
