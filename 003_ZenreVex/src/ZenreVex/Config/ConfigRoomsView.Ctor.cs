namespace ZenreVex.Config
{
    public partial class ConfigRoomsView
    {
        public ConfigRoomsView()
        {
            InitializeComponent();
        }
    }
}
