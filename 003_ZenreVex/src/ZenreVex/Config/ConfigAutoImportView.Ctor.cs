namespace ZenreVex.Config
{
    public partial class ConfigAutoImportView
    {
        public ConfigAutoImportView()
        {
            InitializeComponent();
        }
    }
}
