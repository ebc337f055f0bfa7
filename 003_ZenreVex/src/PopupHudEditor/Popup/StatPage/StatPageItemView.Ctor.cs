namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemView
    {
        /// <summary>An item of the editor's stat page (its view model is its data context).</summary>
        public StatPageItemView()
        {
            InitializeComponent();
        }
    }
}
