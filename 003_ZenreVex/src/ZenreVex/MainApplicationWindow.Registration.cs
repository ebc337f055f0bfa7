namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowRegistration()
		{
			RegistrationHost.Content = new RegistrationDialogView { DataContext = new RegistrationDialogViewModel() };
		}
	}
}
