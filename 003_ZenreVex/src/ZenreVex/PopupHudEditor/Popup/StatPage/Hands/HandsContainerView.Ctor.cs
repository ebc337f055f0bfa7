namespace ZenreVex.PopupHudEditor
{
    public partial class HandsContainerView
    {
        /// <summary>A hands container of the popup editor (HandsContainerViewModel): the filter whose hands it lists.</summary>
        public HandsContainerView()
        {
            InitializeComponent();
        }
    }
}
