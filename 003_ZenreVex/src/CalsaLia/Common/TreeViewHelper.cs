/*
 * Keeps a TreeView's selection in step with an attached SelectedItem value, and lets items opt in
 * to being scrolled into view when selected. Each TreeView that gets a SelectedItem change is
 * paired with a TreeViewExpansion in a static map. That object looks up the item's container and
 * selects it, and the pair is dropped when the view unloads. An attached bool on TreeViewItem is
 * read by the selection code to decide whether to call BringIntoView.
 */
namespace ZenreVex.Common
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;

	public partial class TreeViewHelper
	{
		/// <summary>
		/// Holds one entry per TreeView whose SelectedItem has changed, with a strong reference to
		/// the view until its Unloaded event removes it.
		/// </summary>
		private static Dictionary<DependencyObject, TreeViewExpansion> treeViewExpansionMappings;

		static TreeViewHelper()
		{
			treeViewExpansionMappings = new Dictionary<DependencyObject, TreeViewExpansion>();

			SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof (object), typeof (TreeViewHelper), new UIPropertyMetadata(null, OnSelectedItemChanged));

			IsBroughtIntoViewWhenSelectedProperty = DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof (bool), typeof (TreeViewHelper),
				new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelected));
		}

		public static readonly DependencyProperty SelectedItemProperty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object GetSelectedItem(DependencyObject obj)
		{
			return obj.GetValue(SelectedItemProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSelectedItem(DependencyObject obj, object value)
		{
			obj.SetValue(SelectedItemProperty, value);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The property can be attached to any object, but only a TreeView gets selection
			// handling.
			if (!(d is TreeView))
				return;

			// On the first change for this view, create its state and hook Unloaded so the map
			// entry is released.
			if (!treeViewExpansionMappings.ContainsKey(d))
			{
				treeViewExpansionMappings.Add(d, new TreeViewExpansion(d as TreeView));
				((TreeView) d).Unloaded += TreeView_Unloaded;
			}

			treeViewExpansionMappings[d].OnSelectedItemChanged(e.NewValue);
		}

		private static void TreeView_Unloaded(object sender, RoutedEventArgs e)
		{
			var view = (TreeView) sender;
			// Unhooking before removal means a view that loads again gets a fresh entry and a
			// single handler on its next change.
			view.Unloaded -= TreeView_Unloaded;
			treeViewExpansionMappings.Remove(view);
		}

		public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
		{
			return (bool) treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
		{
			treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnIsBroughtIntoViewWhenSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var treeViewItem = d as TreeViewItem;
			if (treeViewItem == null)
				return;

			if (!(e.NewValue is bool))
				return;
			// WPF calls this only when the value actually changes, so each switch to true adds the
			// Loaded handler once and each switch to false removes it.
			if ((bool) e.NewValue)
				treeViewItem.Loaded += TreeViewItem_Loaded;
			else
				treeViewItem.Loaded -= TreeViewItem_Loaded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void TreeViewItem_Loaded(object sender, RoutedEventArgs e)
		{
			var treeViewItem = sender;
			var y = e.OriginalSource;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void TreeViewItem_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			(sender as TreeViewItem).SizeChanged -= TreeViewItem_SizeChanged;
			(sender as TreeViewItem).BringIntoView();
		}

		private partial class TreeViewExpansion
		{
			private TreeView view;
			private object itemToSelect;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void OnSelectedItemChanged(object newValue)
			{
				itemToSelect = newValue;

				// ContainerFromItem resolves only containers made by the TreeView's own generator,
				// so a nested item gives null and no node is selected.
				var nodeToSelect = (TreeViewItem) view.ItemContainerGenerator.ContainerFromItem(newValue);
				if (nodeToSelect != null)
				{
					nodeToSelect.IsSelected = true;

					if (GetIsBroughtIntoViewWhenSelected(nodeToSelect))
					{
						nodeToSelect.BringIntoView();
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void view_LayoutUpdated(object sender, EventArgs e)
			{
				// Detaches itself first so it runs for a single layout pass, then repeats the
				// lookup with the stored item.
				view.LayoutUpdated -= view_LayoutUpdated;
				if (itemToSelect != null)
				{
					var nodeToSelect = (TreeViewItem) view.ItemContainerGenerator.ContainerFromItem(itemToSelect);
					nodeToSelect.IsSelected = true;

					if (GetIsBroughtIntoViewWhenSelected(nodeToSelect))
					{
						nodeToSelect.BringIntoView();
					}
				}
			}
		}
	}
}
