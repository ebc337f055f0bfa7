/*
 * A WPF templated control that keeps an expanded flag, a title and two data templates (one for
 * expanded and one for contracted content) as dependency properties registered in the static
 * constructor. When its template is applied, it looks for a Popup part named PART_popup. If that
 * part is found, closing the popup sets IsExpanded back to false, so the flag cannot stay true
 * after the popup has gone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZenreVex.Common
{
    public class ExpandableDialog : Control
    {
        /// <summary>
        /// Registered with a default of false, so the dialog starts contracted until something sets
        /// the flag.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty;

        public static readonly DependencyProperty ExpandedContenTemplateProperty;

        public static readonly DependencyProperty ContractContentTemplateProperty;

        public static readonly DependencyProperty TitleProperty;

        private Popup _popup;

        public bool IsExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        public DataTemplate ExpandedContenTemplate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (DataTemplate)GetValue(ExpandedContenTemplateProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ExpandedContenTemplateProperty, value);
            }
        }

        public DataTemplate ContractContentTemplate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (DataTemplate)GetValue(ContractContentTemplateProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ContractContentTemplateProperty, value);
            }
        }

        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(TitleProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast gives null when the template has no part by this name or the part is
            // not a Popup; the control still works then, but nothing resets IsExpanded on close.
            _popup = GetTemplateChild("PART_popup") as Popup;
            if (_popup != null)
            {
                // The handler is attached to whichever popup the current template supplies.
                _popup.Closed += OnPopupClosed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ExpandableDialog()
        {
            // Each registered name matches its wrapper property, so XAML and bindings reach the
            // same value store; every property defaults to false or null.
            IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(ExpandableDialog), new PropertyMetadata(false));
            ExpandedContenTemplateProperty = DependencyProperty.Register("ExpandedContenTemplate", typeof(DataTemplate), typeof(ExpandableDialog), new PropertyMetadata(null));
            ContractContentTemplateProperty = DependencyProperty.Register("ContractContentTemplate", typeof(DataTemplate), typeof(ExpandableDialog), new PropertyMetadata(null));
            TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ExpandableDialog), new PropertyMetadata(null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPopupClosed(object sender, EventArgs e)
        {
            // Runs however the popup was closed and writes false through SetValue, which lets
            // bindings on IsExpanded see the change.
            IsExpanded = false;
        }
    }
}
