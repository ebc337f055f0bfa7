namespace ZenreVex.DataView
{
    public partial class NoteDocumentConverter
    {
        /// <summary>
        /// Hands noted in a document are shown in focus of heroName.
        /// </summary>
        public NoteDocumentConverter(string heroName)
        {
            this.heroName = heroName;
        }
    }
}
