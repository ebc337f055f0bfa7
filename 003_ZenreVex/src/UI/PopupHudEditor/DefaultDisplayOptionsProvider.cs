/*
 * Holds the display options view model and a flag for hiding it; setting DisplayOptions raises a
 * change notification, but setting IsDisplayOptionsHidden raises none.
 */
using Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor 
{
    public partial class DefaultDisplayOptionsProvider : ObservableObject 
    {
        private DisplayOptionsViewModel displayOptions;
        private bool isDisplayOptionsHidden;

        public DisplayOptionsViewModel DisplayOptions { get => this.displayOptions; set { this.displayOptions = value; RaisePropertyChanged(nameof(this.DisplayOptions)); } }

        public bool IsDisplayOptionsHidden
        {
            get => this.isDisplayOptionsHidden;
            set => this.isDisplayOptionsHidden = value;
        }
    }
}
