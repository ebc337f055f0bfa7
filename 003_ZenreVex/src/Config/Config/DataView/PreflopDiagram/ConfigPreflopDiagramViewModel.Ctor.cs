namespace ZenreVex.Config
{
    public partial class ConfigPreflopDiagramViewModel
    {
        public ConfigPreflopDiagramViewModel(ConfigPreflopDiagram model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }
    }
}
