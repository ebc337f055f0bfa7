namespace ZenreVex.Config.Postflop_Diagram
{
    public partial class ConfigPostflopDiagramView
    {
        public ConfigPostflopDiagramView()
        {
            InitializeComponent();
        }
    }
}
