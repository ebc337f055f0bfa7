namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for RoomOptionsView.xaml
    /// </summary>
    public partial class RoomOptionsView
    {
    }
}
