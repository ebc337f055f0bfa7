using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class GameTypeOptionViewModel
    {
        public GameTypeOptionViewModel(GameTypeOption model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
