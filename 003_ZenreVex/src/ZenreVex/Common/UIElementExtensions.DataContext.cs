using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.Common
{
	public static partial class UIElementExtensions
	{
		/// <summary>
		/// The elements above the element in the visual tree (logical tree where there is no visual parent)
		/// whose data context is a T, nearest first.
		/// </summary>
		public static IEnumerable<FrameworkElement> FindParentsWithDataContext<T>(this DependencyObject element)
		{
			for (var parent = GetParentElement(element); parent != null; parent = GetParentElement(parent))
			{
				if (parent is FrameworkElement frameworkElement && frameworkElement.DataContext is T)
					yield return frameworkElement;
			}
		}

		/// <summary>The nearest element above the element whose data context is a T, or null.</summary>
		public static FrameworkElement FindParentWithDataContext<T>(this DependencyObject element)
		{
			return element.FindParentsWithDataContext<T>().FirstOrDefault();
		}

		private static DependencyObject GetParentElement(DependencyObject element)
		{
			return (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
		}
	}
}
