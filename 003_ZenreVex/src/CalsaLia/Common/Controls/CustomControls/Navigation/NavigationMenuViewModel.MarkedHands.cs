namespace ZenreVex.Common
{
    using ZenreVex.MarkedHands;

    public partial class NavigationMenuViewModel
    {
        partial void OpenMarkedHands()
        {
            MarkedHandsService.OpenMarkedHandsWindow();
        }
    }
}
