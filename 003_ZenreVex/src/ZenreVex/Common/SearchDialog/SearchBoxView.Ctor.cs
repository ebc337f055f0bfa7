namespace ZenreVex.Common.SearchDialog
{
    public partial class SearchBoxView
    {
        /// <summary>The search box of a SearchBoxViewModel: the text typed is its SearchedText.</summary>
        public SearchBoxView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }
    }
}
