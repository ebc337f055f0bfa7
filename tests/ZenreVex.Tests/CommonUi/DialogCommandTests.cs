using Common;
using ZenreVex.Common;
using Xunit;

namespace ZenreVex.Tests.CommonUi
{
	public class DialogCommandTests
	{
		[Fact]
		public void OkFollowsContentStateAndHandsBackItsModel()
		{
			var colorViewModel = new ColorDialogViewModel(null);
			var dialog = new OkCancelDialogViewModel<string>(colorViewModel, () => !string.IsNullOrEmpty(colorViewModel.SelectedColor));
			bool succeeded = false;
			dialog.DialogSuccess += () => succeeded = true;

			Assert.False(dialog.OkCommand.CanExecute(null));

			colorViewModel.SelectedColor = "#FF0000";

			Assert.True(dialog.OkCommand.CanExecute(null));
			dialog.OkCommand.Execute(null);
			Assert.True(succeeded);
			Assert.Equal("#FF0000", dialog.DialogResult);
		}
	}
}
