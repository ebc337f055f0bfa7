/*
 * Keeps a TextBox's text and a double attached property in sync in both directions. Setting Enable
 * to true seeds the text from Value and subscribes a TextChanged handler that parses the text and
 * writes it back to Value. A change to Value rewrites the text, unless the change came from that
 * handler, which the static _setValue flag signals. Infinite values and the double extremes are
 * shown as infinity symbols rather than digits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Runtime.CompilerServices;

using Common;

namespace ZenreVex.Common
{
	public class DoubleTextBoxBehavior
	{
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(DoubleTextBoxBehavior), new PropertyMetadata(false, new
                PropertyChangedCallback(OnEnablePropertyChanged)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEnable(DependencyObject obj) { return (bool)obj.GetValue(EnableProperty); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetEnable(DependencyObject obj, bool value) { obj.SetValue(EnableProperty, value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox tb;

            // Only a change to true is acted on, and d is cast directly to TextBox, so attaching
            // Enable to any other element throws InvalidCastException.
            if ((bool)e.NewValue == true)
            {
                tb = (TextBox)d;
                // Invariant culture is used so the text always has a '.' decimal separator,
                // whatever the user's locale.
                tb.Text = GetValue(tb).
                    ToString(CultureInfo.InvariantCulture);

                tb.TextChanged += (s, e1) =>
                {
                    double? value = DoubleToStringInfinityConverter.TryParse(tb.Text);
                    // Text ending in '.' or ',' is treated as still being typed, so Value is left
                    // as it is until more digits follow.
                    if (value.HasValue == true && !tb.Text.Trim().EndsWith(".") && !tb.Text.Trim().EndsWith(","))
                    {
                        // Value is written only when IsAlmostEqual, with tolerance 0.000001, does
                        // not report the parsed number and the current Value as equal, which
                        // avoids redundant property changes.
                        if (value.Value.IsAlmostEqual(GetValue(tb), 0.000001) == false)
                        {
                            // The flag is raised around SetValue so that OnValuePropertyChanged
                            // does not overwrite the text the user is typing with a reformatted
                            // number.
                            _setValue = true;
                            SetValue(tb, value.Value);
                            _setValue = false;
                        }
                    }
                };
            }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(double), typeof(DoubleTextBoxBehavior), new PropertyMetadata(0.0,
                new PropertyChangedCallback(OnValuePropertyChanged)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetValue(DependencyObject obj)
        {
            return (double)obj.GetValue(ValueProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetValue(DependencyObject obj, double value)
        {
            obj.SetValue(ValueProperty, value);
        }  

        /// <summary>
        /// This flag is shared by every TextBox using this behavior and is true only during the
        /// synchronous SetValue call in the TextChanged handler.
        /// </summary>
        static bool _setValue = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!_setValue)
            {
                TextBox tb = (TextBox)d;
                double newValue = (double)e.NewValue;
                // PositiveInfinity, or a value near double.MaxValue, shows "∞". NegativeInfinity,
                // or a value near double.MinValue, shows "-∞". Any other value, such as 2.5, shows
                // "2.5".
                tb.Text = (double.IsPositiveInfinity(newValue) || newValue.IsAlmostEqual(double.MaxValue, 0.000001) ? "∞" :
                    (double.IsNegativeInfinity(newValue) || newValue.IsAlmostEqual(double.MinValue, 0.000001) ? "-∞" : 
                    newValue.ToString(CultureInfo.InvariantCulture)));
            }
        }
	}
}
