namespace ZenreVex.DataView
{
    public partial class GraphView
    {
        public GraphView()
        {
            InitializeComponent();
        }
    }
}
