namespace ZenreVex.DataView.HandList
{
    public partial class HandListView
    {
        public HandListView()
        {
            InitializeComponent();
        }
    }
}
