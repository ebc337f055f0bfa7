/*
 * Turns a popup model into a tabbed WPF view: GetRootView builds the tab control from the popup's
 * background, tab placement and tab-size flag, and AddChild then adds each child element to that
 * control's items as a tab. Popup must be set before GetRootView runs, since every setting is read
 * through it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class PopupViewLogical : FrameworkElementLogical
    {
        ZenreVex.Model.Popup popup;
        public ZenreVex.Model.Popup Popup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return popup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { popup = value; }
        }

        /// <summary>
        /// Each style is looked up in application resources only on first use, then reused by this
        /// instance.
        /// </summary>
        private readonly Lazy<Style> ManualPopupStyle = new Lazy<Style>(() => (Style)Application.Current.FindResource("ManualPopupStyle"));
        private readonly Lazy<Style> MainPopupTabItemSmallerTabsStyle = new Lazy<Style>(() => (Style)Application.Current.FindResource("MainPopupTabItemSmallerTabsStyle"));
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            ObteTia.MaterialTabControl rootView = null;

            // Tab placement maps Top to Top and LeftTop to Left; any other value falls through to
            // Bottom.
            rootView = new ObteTia.MaterialTabControl()
            {
                Background = this.Popup.Background.ToBrush(),

                TabStripPlacement = Popup.TabsPlacement == ZenreVex.Model.PopupTabsPlacement.Top ? System.Windows.Controls.Dock.Top : (Popup.TabsPlacement == ZenreVex.Model.PopupTabsPlacement.LeftTop ? System.Windows.Controls.Dock.Left : System.Windows.Controls.Dock.Bottom),
                Style = this.ManualPopupStyle.Value,
                HeaderBackgroundBrush = this.Popup.Background.ToBrush()
            };

            // Smaller tabs swap in the compact item container style and a thinner selection
            // marker.
            if (Popup.IsSmallerTabsSize)
            {
                ((ItemsControl)rootView).ItemContainerStyle = MainPopupTabItemSmallerTabsStyle.Value;
                rootView.SelectionMarkerSize = 2;
            }

            return rootView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            (rootView as TabControl).Items.Add(child);
        }
    }
}
