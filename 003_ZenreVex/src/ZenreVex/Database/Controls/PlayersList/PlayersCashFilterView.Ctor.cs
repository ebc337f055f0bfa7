namespace ZenreVex.Database
{
    public partial class PlayersCashFilterView
    {
        public PlayersCashFilterView()
        {
            InitializeComponent();
        }
    }
}
