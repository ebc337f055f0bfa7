namespace ZenreVex.Common.Controls.CustomControls.PlayerAliases
{
    public partial class ConfigAliasesView
    {
        public ConfigAliasesView()
        {
            InitializeComponent();
        }
    }
}
