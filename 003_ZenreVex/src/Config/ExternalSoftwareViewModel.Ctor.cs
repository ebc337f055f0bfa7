namespace ZenreVex.Config
{
    public partial class ExternalSoftwareViewModel
    {
        public ExternalSoftwareViewModel(string name, string link)
        {
            Name = name;
            Link = link;
        }
    }
}
