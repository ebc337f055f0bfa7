/*
 * A toggle button that pins its parent window while checked and unpins it when unchecked, passing
 * the state through PinableWindowHelper.SetIsPinned whenever a parent window is found.
 */
using Common;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ZenreVex.Common
{
    public class PinButton : ToggleButton
    {
        public bool AllowUnpin
        {
            get { return (bool)GetValue(AllowUnpinProperty); }
            set { SetValue(AllowUnpinProperty, value); }
        }
        public static readonly DependencyProperty AllowUnpinProperty;


        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            Window parentWindow = this.FindParentWindow();
            if (parentWindow != null)
                PinableWindowHelper.SetIsPinned(parentWindow, true);

            // AllowUnpin defaults to false, so by default a check disables the button, and the
            // window stays pinned because the user cannot uncheck it.
            if (AllowUnpin == false)
                IsEnabled = false;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            Window parentWindow = this.FindParentWindow();
            if (parentWindow != null)
            {
                PinableWindowHelper.SetIsPinned(parentWindow, false);
            }
        }

        static PinButton()
        {
            // Defaults to false, which makes pinning one-way unless a caller opts in.
            AllowUnpinProperty = DependencyProperty.Register("AllowUnpin", typeof(bool), typeof(PinButton), new PropertyMetadata(false));
        }
    }
}
