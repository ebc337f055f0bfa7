namespace ZenreVex.PopupHudEditor
{
    public partial class NotesContainerView
    {
        /// <summary>The name of a notes container's note group in the popup editor (NotesContainerViewModel), focused when shown.</summary>
        public NotesContainerView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }
    }
}
