/*
 * Gives a TreeView a two-way attached SelectedItem. Enable hooks SelectedItemChanged to copy the
 * view's selection into the property, and setting the property selects the matching container.
 * Writing from the event runs OnSelectedItemChanged, which finds that container already selected.
 */
namespace ZenreVex.Common
{
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;


	public class TreeViewSelectedItemHelper
	{
		public static readonly DependencyProperty EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof (bool), typeof (TreeViewSelectedItemHelper),
			new PropertyMetadata(false, OnEnabledChanged));

		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof (object), typeof (TreeViewSelectedItemHelper),
			new PropertyMetadata(null, OnSelectedItemChanged));

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetEnable(DependencyObject obj)
		{
			return (bool) obj.GetValue(EnableProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetEnable(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableProperty, value);
		}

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
		private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// d must be a TreeView; the cast throws for anything else.
			var treeView = (TreeView) d;
			treeView.SelectedItemChanged += (s, e1) =>
			{
				// This is a reference comparison, and writing only on a difference keeps the two
				// directions from re-entering with the same value.
				if (GetSelectedItem(d) != treeView.SelectedItem)
					SetSelectedItem(treeView, treeView.SelectedItem);
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only containers made directly by the TreeView are found, so a nested item yields
			// null and nothing is selected.
			var treeViewItem = (TreeViewItem)((TreeView) d).ItemContainerGenerator.ContainerFromItem(GetSelectedItem(d));
			if (treeViewItem == null)
				return;

			treeViewItem.IsSelected = true;
		}
	}
}
