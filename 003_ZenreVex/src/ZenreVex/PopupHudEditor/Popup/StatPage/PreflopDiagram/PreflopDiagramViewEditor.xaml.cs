/*
 * A WPF grid that draws a preflop diagram for the size chosen by SizeId. ReloadData rebuilds the
 * children, background and square dimensions from that id. It runs once on initialization and
 * again whenever the SizeId dependency property changes, and the grid registers itself as a drop
 * target.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class PreflopDiagramViewEditor : Grid
    {
        public static readonly DependencyProperty SizeIdProperty =
            DependencyProperty.Register("SizeId", typeof(int), typeof(PreflopDiagramViewEditor),
                new PropertyMetadata(6, SizeIdChanged));

        public int SizeId
        {
            get => (int) GetValue(SizeIdProperty);
            set => SetValue(SizeIdProperty, value);
        }
        
        public void ReloadData()
        {
            // Clearing first keeps repeated reloads from stacking old rectangles and adorners.
            Children.Clear();
            var size = PreflopDiagramAllowedSizes.GetPreflopDiagramSize(SizeId);
            Background = PreflopDiagramBrushProvider.GetBackgroundBrush(SizeId);

            // Width and height both take the size's edge, so the grid is square.
            Width = size.Edge;
            Height = size.Edge;
            var brush = PreflopDiagramBrushProvider.GetForegroundBrush(SizeId);
            // The foreground layer is optional; with no brush, only the background and adorners
            // are drawn.
            if (brush != null)
                this.Add(new Rectangle {Fill = brush}, 0, 0, 0d, 14, 14);
            PreflopDiagramHelper.SetAdorners(this, size);
        }

        private static void SizeIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PreflopDiagramViewEditor).ReloadData();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ReloadData();
            DragDropController.SetIsDropTarget(this, true);
        }
    }
}
