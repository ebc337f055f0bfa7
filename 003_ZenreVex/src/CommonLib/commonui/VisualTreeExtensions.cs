using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ZenreVex.Common;

namespace Common
{
    /// <summary>
    /// Finds the elements above or below an element in the visual tree (the logical tree where there is no visual parent).
    /// </summary>
    public static class VisualTreeExtensions
    {
        public static T FindParent<T>(this DependencyObject element) where T : DependencyObject
        {
            return (T)element.FindParent(parent => parent is T);
        }

        /// <summary>
        /// The nearest element above that satisfies the condition.
        /// </summary>
        public static DependencyObject FindParent(this DependencyObject element, Func<DependencyObject, bool> condition)
        {
            DependencyObject parent = GetParent(element);
            while (parent != null && !condition(parent))
                parent = GetParent(parent);
            return parent;
        }

        public static Window FindParentWindow(this DependencyObject element)
        {
            return element as Window ?? Window.GetWindow(element) ?? element.FindParent<Window>();
        }

        public static T FindChild<T>(this DependencyObject element, string childName = null) where T : DependencyObject
        {
            return FindChildHelper.FindChild<T>(element, childName);
        }

        /// <summary>
        /// The data context of type T of the element or of the nearest element above it that has one.
        /// </summary>
        public static T FindParentsDataContext<T>(this DependencyObject element) where T : class
        {
            for (DependencyObject current = element; current != null; current = GetParent(current))
            {
                if ((current as FrameworkElement)?.DataContext is T dataContext)
                    return dataContext;
            }
            return null;
        }

        /// <summary>
        /// The distinct data contexts of type T of the elements above the element, nearest first.
        /// </summary>
        public static List<T> FindAllParentsDataContexts<T>(this DependencyObject element) where T : class
        {
            var dataContexts = new List<T>();
            for (DependencyObject current = GetParent(element); current != null; current = GetParent(current))
            {
                if ((current as FrameworkElement)?.DataContext is T dataContext && !dataContexts.Contains(dataContext))
                    dataContexts.Add(dataContext);
            }
            return dataContexts;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject visualParent = VisualTreeHelper.GetParent(element);
                if (visualParent != null)
                    return visualParent;
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
