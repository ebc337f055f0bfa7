using System.Windows.Controls;
using System.Windows.Data;
using Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorWindow
	{
		/// <summary>
		/// The hud and popup editors' window: its keys (undo, redo, copy, cut, paste, delete), its Preview button
		/// bound to the editor's preview, the editor told when the window closes (it saves its panels' states), and
		/// the side panels in the widths they were last dragged to.
		/// </summary>
		public EditorWindow()
		{
			InitializeComponent();
			KeyDown += EditorWindowKeyDown;
			PreviewButton.SetBinding(Button.CommandProperty, new Binding(nameof(EditorViewModel.PreviewCommand)));
			Closing += (sender, e) => (DataContext as IParentWindowClosingObserver)?.OnParentWindowClosing();
			FiltersTreeView.MaxWidth = System.Math.Max(PROPERTIES_VIEW_MIN_WIDTH, ConfigPopupHudEditor.I.FiltersTreeWidth);
			PropertiesView.MaxWidth = System.Math.Max(PROPERTIES_VIEW_MIN_WIDTH, ConfigPopupHudEditor.I.PropertiesPanelWidth);
		}
	}
}
