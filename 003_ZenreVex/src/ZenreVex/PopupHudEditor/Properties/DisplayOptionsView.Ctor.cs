namespace ZenreVex.PopupHudEditor
{
    public partial class DisplayOptionsView
    {
        public DisplayOptionsView()
        {
            InitializeComponent();
        }
    }
}
