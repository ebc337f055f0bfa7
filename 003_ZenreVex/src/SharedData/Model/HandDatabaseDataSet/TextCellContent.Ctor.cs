namespace ZenreVex.Model
{
    public partial class TextCellContent
    {
        public TextCellContent()
        {
        }

        public TextCellContent(string text)
        {
            Text = text;
        }
    }
}
