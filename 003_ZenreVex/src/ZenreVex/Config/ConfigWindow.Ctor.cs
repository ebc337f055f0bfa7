namespace ZenreVex.Config
{
	public partial class ConfigWindow
	{
		/// <summary>The settings window; without a view model given it makes its own.</summary>
		public ConfigWindow(ConfigViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel ?? new ConfigViewModel();
		}
	}
}
