using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class DisplayOptionsViewModel
    {
        /// <summary>
        /// The display conditions of a cell or page item. SetModel raises ModelUpdated and the ranges raise Changed
        /// before anyone has subscribed, so both start with an empty handler.
        /// </summary>
        public DisplayOptionsViewModel(DisplayOptions model)
            : base(model, false)
        {
            ModelUpdated += () => { };
            Changed += () => { };
            SetModel(model);
        }
    }
}
