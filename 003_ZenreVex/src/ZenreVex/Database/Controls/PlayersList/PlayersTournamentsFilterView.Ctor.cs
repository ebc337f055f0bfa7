namespace ZenreVex.Database
{
    public partial class PlayersTournamentsFilterView
    {
        public PlayersTournamentsFilterView()
        {
            InitializeComponent();
        }
    }
}
