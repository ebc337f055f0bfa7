/*
 * Picks a template per ComboBox item: SelectedItemTemplate only for the item that is the parent
 * ComboBox's current SelectedItem, and ItemTemplate otherwise, including when no ComboBox parent
 * is found.
 */
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Common
{
	public class ComboBoxItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SelectedItemTemplate { get; set; }
		public DataTemplate ItemTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			container = (FrameworkElement) container;
			ComboBox comboBox = container.FindParent<ComboBox>();
			if (comboBox == null)
				return ItemTemplate;

			// This is a reference comparison, so an item that equals SelectedItem but is a
			// different object gets ItemTemplate.
			if (comboBox.SelectedItem != item)
				return ItemTemplate;

			return SelectedItemTemplate;
		}
	}
}
