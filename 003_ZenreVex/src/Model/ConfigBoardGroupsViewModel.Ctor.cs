namespace ZenreVex.Config
{
    public partial class ConfigBoardGroupsViewModel
    {
        public ConfigBoardGroupsViewModel(ConfigBoardGroups model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            AvailableGroups = new global::ZenreVex.FilterEditor.AvailableFilterGroupsViewModel(new global::ZenreVex.Common.UndoRedo.Zenmenia.UndoRedoManager());
        }
    }
}
