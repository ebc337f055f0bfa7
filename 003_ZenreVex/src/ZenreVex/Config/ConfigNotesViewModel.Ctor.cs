using ZenreVex.DataView;

namespace ZenreVex.Config
{
    public partial class ConfigNotesViewModel
    {
        public ConfigNotesViewModel(ConfigNotes model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }
    }
}
