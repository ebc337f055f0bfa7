/*
 * Shows a modal game-type profiles dialog only when ConfigGameTypes requires it. It returns true
 * when the dialog is not needed or is confirmed, and false when it is cancelled or closed.
 */
using System.Windows;

using Common;

using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Properties;

using ObteTia;


namespace ZenreVex.Import
{
	public class ImportProfilesDialogService
	{
		#region Public Methods

		public static bool ShowDialogIfRequired()
		{
			if (!ConfigGameTypes.I.RequiresProfilesDialog)
			{
				return true;
			}

			DialogWindow dialog = new DialogWindow
			{
				ShowOk = true,
				ShowCancel = true,
				Message = MainWindow.ImportProfilesDialogMsg,
				Owner = Application.Current.MainWindow
			};

			ConfigGameTypesViewModel viewModel = new ConfigGameTypesViewModel(ConfigGameTypes.I, true);
			dialog.Content = new ImportProfilesConfigView { DataContext = viewModel }.PackedIntoScrollViewer();
			// Caps the height at two thirds of the monitor under the mouse, and the scroll viewer
			// handles any overflow.
			dialog.MaxHeight = global::Common.WorkingAreaProvider.GetMonitorAreaUnderMouse().Height * 0.66;

			bool? result = dialog.ShowDialog();
			// ShowDialog returns a nullable bool, and only an explicit true saves the changes and
			// clears the requirement.
			if (result == true)
			{
				viewModel.SaveIfChanged();
				ConfigGameTypes.I.UpdateRequiresPopupDialog(false);
				return true;
			}

			return false;
		}

		#endregion
	}
}
