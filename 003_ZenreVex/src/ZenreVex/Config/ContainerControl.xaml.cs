/*
 * Defines a content control that carries one bindable command property; the control itself never
 * invokes it, so templates or bindings must use it.
 */
using ZenreVex.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Config
{
    public class ConfigContainer : ContentControl
    {
        public System.Windows.Input.ICommand ResetToDefaultCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(ResetToDefaultCommandProperty);
            }
            set
            {
                SetValue(ResetToDefaultCommandProperty, value);
            }
        }
        /// <summary>
        /// It is registered with a null default, so the command stays unset until a binding or
        /// setter supplies one.
        /// </summary>
        public static readonly DependencyProperty ResetToDefaultCommandProperty =
            DependencyProperty.Register("ResetToDefaultCommand", typeof(System.Windows.Input.ICommand), typeof(ConfigContainer), new PropertyMetadata(null));
    }
}
