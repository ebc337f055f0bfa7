/*
 * Holds the background color string for the popup HUD editor's custom background dialog and edits
 * it through a ColorPickerViewModel. SetModel loads a color and passes it to the picker, live
 * picker changes are copied into Background, and GetModel returns it. Confirmed picks go into a
 * short list of recent colors, which is mirrored into
 * ConfigPopupHudEditor.I.LastSelectedBackgrounds and then saved.
 */
using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class CustomBackgroundViewModel : ViewModelBase<string>
    {
        #region Fields

        private string background;
        private ObservableCollection<string> lastSelectedColors;
        private ColorPickerViewModel colorPicker;

        #endregion

        #region Properties

        public string Background
        {
            get => background;
            set
            {
                background = value;
                RaisePropertyChanged("Background");
            }
        }

        public ObservableCollection<string> LastSelectedColors
        {
            get => lastSelectedColors;
            set
            {
                lastSelectedColors = value;
                RaisePropertyChanged("LastSelectedColors");
            }
        }

        public ColorPickerViewModel ColorPicker
        {
            get => colorPicker;
            set
            {
                colorPicker = value;
                RaisePropertyChanged("ColorPicker");
            }
        }

        #endregion

        #region Public methods

        /// <inheritdoc />
        public override void SetModel(string model)
        {
            Background = model;

            // A color already in the recent list is not given to the picker; only other colors
            // become its selected color.
            if (!LastSelectedColors.Contains(model))
            {
                ColorPicker.SelectedColor = model;
            }
        }

        /// <inheritdoc />
        public override string GetModel(string model)
        {
            // The argument is ignored; the result is whatever Background last received from
            // SetModel or the picker.
            return Background;
        }

        #endregion

        #region Private methods

        private void ColorPicker_SelectedColorChanged(string colorStr)
        {
            LastSelectedColors.Add(colorStr);
        }

        private void ColorPicker_ColorChanged(string colorStr)
        {
            Background = colorStr;
        }

        private void ColorPicker_SelectionConfirmed(ColorPickerViewModel viewModel)
        {
            var colorStr = viewModel.SelectedColor;

            // A color that is already listed is skipped, so nothing is inserted and nothing is
            // saved.
            if (!LastSelectedColors.Contains(colorStr))
            {
                // The local list keeps its entry at index 0 and takes new colors at index 1, while
                // the config list takes them at index 0.
                LastSelectedColors.Insert(1, colorStr);
                ConfigPopupHudEditor.I.LastSelectedBackgrounds.Insert(0, colorStr);

                // Caps the local list at six entries: a list of six grows to seven on insert and
                // drops its last entry, and the config list drops its last entry too.
                if (LastSelectedColors.Count > 6)
                {
                    LastSelectedColors.RemoveAt(LastSelectedColors.Count - 1);
                    ConfigPopupHudEditor.I.LastSelectedBackgrounds.RemoveLast();
                }

                ConfigPopupHudEditor.I.Save();
            }
        }

        #endregion
    }
}
