namespace ZenreVex
{
	public partial class MainApplicationWindow
	{
		partial void ShowSubscription()
		{
			SubscriptionHost.Content = new SubscriptionViewModel();
		}
	}
}
