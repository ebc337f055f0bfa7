namespace ZenreVex.Import
{
    public partial class ImportViewModel
    {
        public ImportViewModel()
        {
            InitCommands();
        }
    }
}
