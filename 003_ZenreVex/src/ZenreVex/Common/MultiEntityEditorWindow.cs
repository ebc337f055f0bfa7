/*
 * Hosts an entities tree beside the editor and lets the user resize it by dragging a thumb. Once
 * the tree has loaded, the drag handler is attached to the thumb. Each drag first moves the tree's
 * maximum width and then clamps its explicit width between the shared minimum and that maximum.
 * The default and minimum widths live in the non-generic base, so every entity type uses the same
 * values.
 */
using Common;
using ObteTia;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using ZenreVex.Common.Controls;

namespace ZenreVex.Common
{
    public partial class MultiEntityEditorWindow<T> : MultiEntityEditorWindow where T : MultiEntity
    {
        public static readonly DependencyProperty TreePanelWidthProperty = DependencyProperty.Register(nameof(TreePanelWidth), typeof(double), typeof(MultiEntityEditorWindow<T>), new PropertyMetadata(EntitiesTreeDefaulWidth));
        /// <summary>
        /// Both parts are searched by name on every access, so they resolve only after the template
        /// contains them.
        /// </summary>
        public Thumb EntitiesTreeThumb => this.FindChild<Thumb>("PART_EntitiesTreeThumb");
        public FrameworkElement EntitiesTree => this.FindChild<TreeView>("PART_EntitiesTree");

        public double TreePanelWidth
        {
            get => (double)GetValue(TreePanelWidthProperty);
            set => SetValue(TreePanelWidthProperty, value);
        }

        private void EntitiesTree_Loaded(object sender, RoutedEventArgs e)
        {
            EntitiesTreeThumb.DragDelta += EntitiesTreeThumb_DragDelta;
        }

        private void EntitiesTreeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var tree = EntitiesTree;
            // MaxWidth never drops below the default: at 250, a drag of +30 gives 280, and a drag
            // of -100 gives 250.
            tree.MaxWidth = Math.Max(EntitiesTreeDefaulWidth, tree.MaxWidth + e.HorizontalChange);
            // A NaN width means the tree is auto-sized, so only its maximum is adjusted.
            if (Double.IsNaN(tree.Width))
                return;

            // With Width 200 and a drag of -80, the result is max(150, min(MaxWidth, 120)), which
            // is 150.
            tree.Width = Math.Max(EntitiesTreeMinWidth, Math.Min(tree.MaxWidth, tree.Width + e.HorizontalChange));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
    }

    public class MultiEntityEditorWindow : MaterialWindow
    {
        public static double EntitiesTreeDefaulWidth => 250;
        public static double EntitiesTreeMinWidth => 150;
    }
}
