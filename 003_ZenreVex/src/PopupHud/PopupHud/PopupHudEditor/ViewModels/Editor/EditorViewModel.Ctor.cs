using Common;
using ZenreVex.Database;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		/// <summary>
		/// The editor's commands, its add-table dialog, the players its preview shows, and the panels' collapsed
		/// states as the editor saved them when its window closed.
		/// </summary>
		public EditorViewModel()
		{
			this.PlayersRepository = Workflow.Get<PlayersRepository>();
			this.IsPropertiesPanelCollapsed = ConfigPopupHudEditor.I.IsPropertiesPanelCollapsed;
			this.IsFiltersPanelCollapsed = ConfigPopupHudEditor.I.IsFiltersPanelCollapsed;
			this.AddTableDialog = new AddTableDialogViewModel(this);
			this.initializeCommands();
		}
	}
}
