namespace ZenreVex.Config
{
    public partial class ConfigBoardGroupsViewModel
    {
        public ConfigBoardGroupsViewModel(ConfigBoardGroups model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }
    }
}
