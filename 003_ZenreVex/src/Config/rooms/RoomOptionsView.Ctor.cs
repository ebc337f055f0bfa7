namespace ZenreVex.Config
{
    public partial class RoomOptionsView
    {
        public RoomOptionsView()
        {
            InitializeComponent();
        }
    }
}
