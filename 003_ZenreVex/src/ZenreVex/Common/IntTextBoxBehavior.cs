/*
 * Attached properties keep a TextBox's text and an int Value in step: enabling writes Value into
 * the text and hooks TextChanged to push parsable edits into Value. Outside changes to Value
 * rewrite the text, except during that push.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
	public class IntTextBoxBehavior
	{
		public static readonly DependencyProperty EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(IntTextBoxBehavior), new PropertyMetadata(false, IntTextBoxBehavior.OnEnableChanged));
		public static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached("Value", typeof(int), typeof(IntTextBoxBehavior), new PropertyMetadata(0, IntTextBoxBehavior.OnValueChanged));
		
		public static bool GetEnable(DependencyObject obj)
		{
			return (bool)obj.GetValue(EnableProperty);
		}

		public static void SetEnable(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableProperty, value);
		}

		public static int GetValue(DependencyObject obj)
		{
			return (int)obj.GetValue(ValueProperty);
		}

		public static void SetValue(DependencyObject obj, int value)
		{
			obj.SetValue(ValueProperty, value);
		}

		private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				TextBox tb = (TextBox)d;
				tb.Text = GetValue(tb).ToString(System.Globalization.CultureInfo.InvariantCulture);
				
				tb.TextChanged += (s, e1) =>
				{
					int selection;
					// Text that does not parse, such as empty, "-" or a number past Int32 range,
					// leaves Value as it was.
					if (Int32.TryParse(tb.Text, out selection))
					{
						// The flag stops OnValueChanged from rewriting the box being typed in; for
						// example, "007" parses to 7 and would otherwise be replaced by "7".
						_updateValue = true;
						IntTextBoxBehavior.SetValue(tb, selection);
						_updateValue = false;
					}
				};
			}
		}

		/// <summary>
		/// Static, so it is shared by every TextBox using this behavior.
		/// </summary>
		private static bool _updateValue = false;

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if(!_updateValue)
				((TextBox)d).Text = ((int) e.NewValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
