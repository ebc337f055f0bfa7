namespace ZenreVex.PopupHudEditor
{
    using Common;
    using Model;

    public partial class PopupViewModel
    {
        /// <summary>
        /// A popup in the editor: its tabs (stat pages), the tabs' placement and the background color.
        /// </summary>
        public PopupViewModel(Popup model, object parent)
            : base(model, false, parent)
        {
            BackgroundColorPicker = new ColorPickerViewModel(model.Background);
            BackgroundColorPicker.SelectedColorChanged += OnBackgroundColorSelected;
            initCommands();
            SetModel(model);
        }
    }
}
