/*
 * Adds click selection to FrameworkElements that are grouped by a string name. Setting Enabled to
 * true subscribes the element's PreviewMouseLeftButtonDown. A plain click clears the rest of the
 * group and selects the clicked element, while Ctrl+click toggles it. Selection is kept in two
 * places: the IsSelected attached property on each element, and a static dictionary of selected
 * elements per group that UnselectAll walks to clear them. Group is read again at every click and
 * defaults to the empty string, so elements with no Group set all share one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;

using Common;

namespace ZenreVex.Common
{
	public class MultiSelectable
	{
        /// <summary>
        /// This dictionary is static and shared by the whole application. It is keyed by each
        /// element's Group value and holds references to selected elements until they are
        /// unselected.
        /// </summary>
        static Dictionary<string, List<FrameworkElement>> _selectables = new Dictionary<string, List<FrameworkElement>>();

        public static readonly DependencyProperty EnabledProperty = 
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(MultiSelectable),  new PropertyMetadata(false, 
                new PropertyChangedCallback(OnMultiSelectablePropertyChanged)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(MultiSelectable),  new PropertyMetadata(false));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSelectedProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIsSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSelectedProperty, value);
        }

        public static readonly DependencyProperty GroupProperty =
                DependencyProperty.RegisterAttached("Group", typeof(string), typeof(MultiSelectable), new PropertyMetadata(string.Empty));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGroup(DependencyObject obj)
        {
            return (string)obj.GetValue(GroupProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetGroup(DependencyObject obj, string value)
        {
            obj.SetValue(GroupProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnMultiSelectablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement selectable;

            // Elements that are not FrameworkElements are ignored, and only a change to true
            // subscribes the click handler.
            if (d is FrameworkElement && (bool)e.NewValue == true)
            {
                selectable = d as FrameworkElement;
                selectable.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(selectable_PreviewMouseLeftButtonDown);
            }        
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void selectable_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement selectable;

            selectable = (FrameworkElement)sender;

            // The equality test means Ctrl must be the only modifier held. Ctrl+Shift+click, for
            // example, falls to the else branch and acts as a plain click.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (GetIsSelected(selectable) == false)
                {
                    Select(selectable);
                }
                else
                {
                    Unselect(selectable);
                }
            }
            else
            {
                // Every element recorded for the group is cleared, including the clicked one, and
                // then the clicked element is reselected, so it ends up the only element recorded
                // for that group.
                UnselectAll(GetGroup(selectable));
                Select(selectable);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Select(FrameworkElement selectable)
        {
            SetIsSelected(selectable, true);

            // The element is recorded under whatever Group it has at this moment.
            _selectables.AddOrAddToList(GetGroup(selectable), selectable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Unselect(FrameworkElement selectable)
        {
            List<FrameworkElement> selected;

            SetIsSelected(selectable, false);

            // The group is read at unselect time. An element whose Group changed after it was
            // selected is therefore looked up under its new group, and the old list keeps it.
            string group = GetGroup(selectable);
            // A null result is treated as the group having no recorded selections.
            selected = _selectables.GetValue(group);

            if (selected != null && selected.Contains(selectable))
            {
                selected.Remove(selectable);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void UnselectAll(string group)
        {
            List<FrameworkElement> selected;

            selected = _selectables.GetValue(group);

            if (selected != null)
            {
                // IsSelected is cleared on each recorded element before the list is emptied, so no
                // element keeps a true flag after its record is dropped.
                selected.ForEach(x => SetIsSelected(x, false));
                selected.Clear();
            }
        }
	}
}
