using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class BadgeCellContentViewModel
    {
        /// <summary>A badge cell in the editor; its name follows the badge saved (as an expression stat cell's does).</summary>
        public BadgeCellContentViewModel(BadgeCellContent model, bool setModel, object parent)
            : base(model, setModel, parent)
        {
            global::Common.Workflow.EventAggregator.GetEvent<MultiEntitySaved<Badge>>().Subscribe(Badge_OnPropertyUpdated);
        }
    }
}
