using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class BadgeViewModel
    {
        /// <summary>
        /// A badge in the badges editor; its background picker (created with the field, as the base constructor
        /// already sets its color) sets the badge's background.
        /// </summary>
        public BadgeViewModel(Badge model) : base(model)
        {
            BackgroundPicker.SelectedColorChanged += ChangeBackgroundExecute;
        }
    }
}
