/*
 * Draws heaps of chip images as a row of stacks, keeping one DrawingVisual per chip as its visual
 * children. Setting Chips, or changing ChipWidth while heaps exist, calls UpdateChipsAmount. That
 * method discards the old visuals, resizes the element and draws every chip again. All instances
 * share one static bitmap cache, so an image file is requested through the same cache wherever it
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Common;

namespace ZenreVex.Replayer.Chips
{
    /// <summary>
    /// Describes view with chips
    /// </summary>
    public class ChipsView : FrameworkElement
    {
        public double ChipWidth
        {
            get { return (double)GetValue(ChipWidthProperty); }
            set { SetValue(ChipWidthProperty, value); }
        }
        public static readonly DependencyProperty ChipWidthProperty = DependencyProperty.Register("ChipWidth", typeof(double), typeof(ChipsView),
            new FrameworkPropertyMetadata(10.0, ChipWidthPropertyChanged));

        private static void ChipWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chipView = (ChipsView)d;
            
            // Width changes before any heaps are set, or with an empty list, do nothing; the next
            // Chips assignment picks up the new width.
            if (chipView.Chips?.Count > 0)
                chipView.UpdateChipsAmount(chipView.Chips);
        }

        public List<List<ReplayerChip>> Chips
        {
            get { return (List<List<ReplayerChip>>)GetValue(ChipsProperty); }
            set { SetValue(ChipsProperty, value); }
        }
        public static readonly DependencyProperty ChipsProperty = DependencyProperty.Register("Chips", typeof(List<List<ReplayerChip>>), typeof(ChipsView),
            new PropertyMetadata(null, ChipsPropertyChanged));

        private static void ChipsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null new value clears the drawn chips.
            d.Cast<ChipsView>().UpdateChipsAmount((List<List<ReplayerChip>>)e.NewValue);
        }

        public const double ChipVerticalShiftToHeightRatio = 0.18421052631578946; // 14/76

        /// <summary>
        /// This is created on the first update and passed this element as its parent.
        /// VisualChildrenCount and GetVisualChild read it, so WPF renders and hit-tests the chips.
        /// </summary>
        private VisualCollection _children;

        public const double HeapsHorizontalOffset = 2;

        /// <summary>
        /// Updates chips that are displayed in control
        /// </summary>
        /// <param name="chips"></param>
        public void UpdateChipsAmount(List<List<ReplayerChip>> chips)
        {

            if (_children == null)
                _children = new VisualCollection(this);
            else
                _children.Clear();

            // For null input the old visuals are cleared but Width and Height keep their previous
            // values.
            if (chips == null)
                return;

            // For example, three heaps at ChipWidth 10 give 10 * 3 + 2 * 2 = 34.
            Width = ChipWidth * chips.Count + (chips.Count > 1 ? HeapsHorizontalOffset * (chips.Count-1) : 0);

            // Height covers a single chip only; chips higher in a stack are drawn above the
            // element's top edge.
            Height = ChipWidth;

            for(int i = 0; i < chips.Count; i++)
            {
                List<ReplayerChip> heap = chips[i];

                for(int j= 0; j < heap.Count; j++)
                {
                    ReplayerChip chip = heap[j];

                    DrawingVisual drawingVisual = new DrawingVisual();

                    using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                    {
                        // Each heap after the first is shifted right by one HeapsHorizontalOffset.
                        // Each chip in a heap is raised by ChipWidth * ratio per level, so at
                        // width 10 the third chip (j = 2) sits at about y = -3.68.
                        drawingContext.DrawImage(ChipBitmapCache.GetBitmap(chip.FileName),
                            new Rect(
                                ChipWidth * i + (i == 0 ? 0 : HeapsHorizontalOffset),
                                -ChipWidth * ChipVerticalShiftToHeightRatio * j, 
                                ChipWidth, 
                                ChipWidth));
                    }
                    
                    _children.Add(drawingVisual);
                }
            }
        }

        public static global::Common.BitmapCache ChipBitmapCache;

        #region Overrides of Visual and children

        /// <summary>
        /// Gets the number of visual child elements within this element.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                if (_children == null)
                    return 0;

                return _children.Count;
            }
        }

        /// <summary>
        /// Overrides <see cref="M:System.Windows.Media.Visual.GetVisualChild(System.Int32)"/>, and returns a child at the specified index from a collection of child elements.
        /// </summary>
        /// <returns>
        /// The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.
        /// </returns>
        /// <param name="index">The zero-based index of the requested child element in the collection.</param>
        protected override Visual GetVisualChild(int index)
        {
            // This returns null before the first update, while VisualChildrenCount reports 0.
            if (_children == null)
                return null;
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException();

            return _children[index];
        }

        #endregion

        /// <summary>
        /// The shared cache exists before any instance draws.
        /// </summary>
        static ChipsView()
        {
            ChipBitmapCache = new global::Common.BitmapCache();
        }
    }
}
