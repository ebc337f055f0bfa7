namespace ZenreVex.Common
{
    public partial class NavigationMenuViewModel
    {
        public NavigationMenuViewModel(string title)
            : this()
        {
            this.Title = title;
        }
    }
}
