namespace ZenreVex.Config.Postflop_Diagram
{
    public partial class ConfigPostflopDiagramViewModel
    {
        public ConfigPostflopDiagramViewModel(ConfigPostflopDiagram model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            AvailableGroups = new global::ZenreVex.FilterEditor.AvailableFilterGroupsViewModel(new global::ZenreVex.Common.UndoRedo.Zenmenia.UndoRedoManager());
        }
    }
}
