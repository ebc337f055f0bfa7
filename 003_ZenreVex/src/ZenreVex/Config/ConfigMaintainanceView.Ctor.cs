namespace ZenreVex.Config
{
    public partial class ConfigMaintainanceView
    {
        public ConfigMaintainanceView()
        {
            InitializeComponent();
            Loaded += (s, e) => ((ConfigMaintainanceViewModel)DataContext).FiltersMaintainance.OnLoaded();
        }
    }
}
