/*
 * Tracks one focused element per named group through an attached IsFocused flag that is
 * independent of keyboard focus. Setting Enabled to true hooks PreviewMouseDown. A press on an
 * element clears IsFocused on the group's current holder and sets it on the pressed element. A
 * static dictionary records the current holder for each group name, and setting IsFocused
 * directly, for example through a binding, runs the same bookkeeping through its change callback.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class Focusable
    {
        /// <summary>
        /// Shared by all elements in the process and keyed by FocusGroup; elements without a group
        /// share the empty-string key.
        /// </summary>
        private static readonly Dictionary<string, FrameworkElement> Focused;

        public static readonly DependencyProperty EnabledProperty;
        public static readonly DependencyProperty FocusGroupProperty;
        public static readonly DependencyProperty IsFocusedProperty;

        static Focusable()
        {
            EnabledProperty = DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(Focusable), new PropertyMetadata(false, OnEnabledChanged));
            FocusGroupProperty = DependencyProperty.RegisterAttached("FocusGroup", typeof(string), typeof(Focusable), new PropertyMetadata(string.Empty));
            IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(Focusable), new PropertyMetadata(false, OnIsFocusedChanged));

            Focused = new Dictionary<string, FrameworkElement>();
        }

        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        public static string GetFocusGroup(DependencyObject obj)
        {
            return (string)obj.GetValue(FocusGroupProperty);
        }

        public static void SetFocusGroup(DependencyObject obj, string value)
        {
            obj.SetValue(FocusGroupProperty, value);
        }

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)d;

            // Only a change to true subscribes the mouse handler.
            if ((bool)e.NewValue)
                element.PreviewMouseDown += Element_PreviewMouseDown;
        }

        private static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = d as FrameworkElement;

            // SetIsFocused inside OnFocusChanged and OnFocusLost re-enters this callback once; the
            // nested call sets the same value again, which WPF does not report as a change, so the
            // recursion stops there.
            if ((bool)e.NewValue)
                OnFocusChanged(fe);
            else
                OnFocusLost(fe);
        }

        private static void Element_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            string groupName = GetFocusGroup(element);
            FrameworkElement alreadyFocused = Focused.GetValue(groupName);
            if (Equals(alreadyFocused, element))
                return;

            // The old holder is cleared before the new one is recorded because OnFocusLost removes
            // the whole group key; in the opposite order it would delete the new element's entry.
            if (!Equals(alreadyFocused, element) && alreadyFocused != null)
                OnFocusLost(alreadyFocused); 
            OnFocusChanged(element);
        }

        private static void OnFocusChanged(FrameworkElement element)
        {
            string groupName = GetFocusGroup(element);
            SetIsFocused(element, true);
            Focused.AddOrSet(groupName, element);
        }

        private static void OnFocusLost(FrameworkElement element)
        {
            string groupName = GetFocusGroup(element);
            SetIsFocused(element, false);
            Focused.RemoveIfExists(groupName);
        }
    }
}
