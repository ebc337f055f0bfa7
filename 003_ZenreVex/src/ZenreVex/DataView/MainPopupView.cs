/*
 * Hosts a tab control whose templated close button closes the window that contains it. When the
 * template is applied, it also pins that window if the data context is a MainPopupViewModel whose
 * Context reports a range research report.
 */
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ObteTia;

namespace ZenreVex.DataView
{
	public class MainPopupView : MaterialTabControl
	{
		/// <summary>
		/// Registered with TopLeft as its default, so a view that never sets TabsPlacement reports
		/// TopLeft.
		/// </summary>
		public static readonly DependencyProperty TabsPlacementProperty =
			DependencyProperty.Register("TabsPlacement", typeof(PopupTabsPlacement), typeof(MainPopupView),
				new PropertyMetadata(PopupTabsPlacement.TopLeft));

		public PopupTabsPlacement TabsPlacement
		{
			get => (PopupTabsPlacement)GetValue(TabsPlacementProperty);
			set => SetValue(TabsPlacementProperty, value);
		}

		/// <summary>
		/// Looked up in the applied template on every access, so it is null until a template
		/// defining PART_CloseButton has been applied.
		/// </summary>
		private System.Windows.Controls.Button CloseButton => (System.Windows.Controls.Button)GetTemplateChild("PART_CloseButton");
		private System.Windows.Controls.Button MinimizeButton => (System.Windows.Controls.Button)GetTemplateChild("PART_MinimizeButton");

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template must define PART_CloseButton, because the handler is attached without a
			// null check.
			CloseButton.Click += OnCloseButtonClick;

			// Any null along this chain falls back to false, so the window is pinned only when the
			// flag is actually true.
			if (DataContext.Cast<MainPopupViewModel>()?.Context.IsRangeResearchReport ?? false)
			{
				PinableWindowHelper.SetIsPinned(this.FindParentWindow(), true);
			}
		}
		private void OnCloseButtonClick(object sender, RoutedEventArgs e)
		{
			this.FindParentWindow().Close();
		}
	}
}
