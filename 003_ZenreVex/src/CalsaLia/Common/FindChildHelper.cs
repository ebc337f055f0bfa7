/*
 * Searches a WPF visual tree depth-first for a descendant, walking children in VisualTreeHelper
 * order and returning the first match or null. The generic overload matches by type and, when a
 * name is given, also by FrameworkElement.Name. The other overload matches by name only, checks
 * the start element itself and applies templates before it reads children.
 */
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;

using Common;


namespace ZenreVex.Common
{
	public class FindChildHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T FindChild<T>(DependencyObject parent, string childName)
		   where T : DependencyObject
		{
			if (parent is null)
				return null;

			T foundChild = null;

			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				T typedChild = child as T;
		   
				// A child of another type is never returned, but it is still searched, so a match
				// nested under it can still be found.
				if (typedChild is null)
				{
					foundChild = FindChild<T>(child, childName);
					if (foundChild is not null)
						break;
				}
				else if (!string.IsNullOrEmpty(childName))
				{
					var frameworkElement = child as FrameworkElement;
					if (frameworkElement is not null && frameworkElement.Name == childName)
					{
						foundChild = (T)child;
						break;
					}

					foundChild = FindChild<T>(child, childName);
					if (foundChild is not null)
						break;
				}
				else
				{
					// With a null or empty name, the first child of type T wins, and deeper levels
					// are not searched.
					foundChild = (T)child;
					break;
				}
			}

			return foundChild;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DependencyObject FindChild(DependencyObject parent, string name)
		{
			if (parent is null)
				return null;

			if (string.IsNullOrEmpty(name))
				return null;

			if (parent is FrameworkElement fe && fe.Name == name)
				return parent;

			DependencyObject foundChild = null;

			// ApplyTemplate builds template-generated children that may not be in the visual tree
			// yet, so the count below can include them.
			if (parent is FrameworkElement frameworkElement)
				frameworkElement.ApplyTemplate();

			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				foundChild = FindChild(child, name);

				if (foundChild is not null)
					break;
			}

			return foundChild;
		}
	}
}
