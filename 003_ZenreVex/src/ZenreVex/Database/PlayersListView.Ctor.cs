namespace ZenreVex.Database
{
    public partial class PlayersListView
    {
        public PlayersListView()
        {
            InitializeComponent();
        }
    }
}
