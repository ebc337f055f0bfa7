/*
 * User control code-behind that exposes two bindable boolean flags, AllowChangeBorderType and
 * AllowChangeThickness, each backed by a dependency property that defaults to true, so both
 * options stay enabled unless a binding, style or setter turns them off.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public partial class BorderOptionsView : UserControl
    {
        /// <summary>
        /// Bindings and styles call SetValue on these registered properties directly, not the CLR
        /// wrappers below, so logic added to the wrapper setters would not run for them.
        /// </summary>
        public static readonly DependencyProperty AllowChangeBorderTypeProperty = DependencyProperty.Register("AllowChangeBorderType", typeof(bool), typeof(BorderOptionsView), new PropertyMetadata(true));
        public static readonly DependencyProperty AllowChangeThicknessProperty = DependencyProperty.Register("AllowChangeThickness", typeof(bool), typeof(BorderOptionsView), new PropertyMetadata(true));

        public bool AllowChangeBorderType
        {
            get
            {
                return (bool)GetValue(AllowChangeBorderTypeProperty);
            }
            set
            {
                SetValue(AllowChangeBorderTypeProperty, value);
            }
        }

        public bool AllowChangeThickness
        {
            get
            {
                return (bool)GetValue(AllowChangeThicknessProperty);
            }
            set
            {
                SetValue(AllowChangeThicknessProperty, value);
            }
        }
    }
}
