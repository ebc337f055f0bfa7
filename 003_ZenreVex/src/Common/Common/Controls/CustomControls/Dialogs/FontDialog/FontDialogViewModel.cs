/*
 * A view model that mirrors a FontOptions object for editing. SetModel copies font size,
 * foreground colour, bold and underline into observable properties, and GetModel writes them back
 * into the instance it is given. Each setter raises PropertyChanged with its own name so bound
 * views refresh. The foreground is edited through a ColorPickerViewModel that SetModel builds
 * fresh from the model's Foreground, and GetModel reads back its SelectedColor. Two private
 * handlers pass the result of a parameterless GetModel to Changed.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
using System;
using Common;

namespace ZenreVex.Common
{
    public class FontDialogViewModel : ViewModelBase<FontOptions>, IHaveChangedNotification<FontOptions>
    {
        /// <summary>
        /// SetModel and GetModel never touch this list, and its setter raises no change
        /// notification.
        /// </summary>
        private List<double> _AvailableFontSizes;

        private double _FontSize;

        private ColorPickerViewModel _ForegroundPicker;

        private bool _IsBold;

        private bool _IsUnderlined;

        /// <summary>
        /// The default empty handler lets Changed be invoked even when nothing has subscribed.
        /// </summary>
        public event Action<FontOptions> Changed = _ => { };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(FontOptions model)
        {
            // The model must be non-null. Because each of the four assignments goes through a
            // setter, one SetModel call raises four PropertyChanged notifications.
            FontSize = model.FontSize;
            // A new picker replaces the old one on every call; views pick it up through the
            // ForegroundPicker notification.
            ForegroundPicker = new ColorPickerViewModel(model.Foreground);
            IsBold = model.IsBold;
            IsUnderlined = model.IsUnderlined;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FontOptions GetModel(FontOptions model)
        {
            // The passed instance is changed in place and then returned. ForegroundPicker must
            // already be set, normally by SetModel, or the read below it fails on null.
            model.FontSize = FontSize;
            model.Foreground = ForegroundPicker.SelectedColor;
            model.IsBold = IsBold;
            model.IsUnderlined = IsUnderlined;
            return model;
        }

        public List<double> AvailableFontSizes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _AvailableFontSizes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _AvailableFontSizes = value;
            }
        }

        public double FontSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _FontSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _FontSize = value;
                RaisePropertyChanged("FontSize");
            }
        }

        public ColorPickerViewModel ForegroundPicker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ForegroundPicker;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ForegroundPicker = value;
                RaisePropertyChanged("ForegroundPicker");
            }
        }

        public bool IsBold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _IsBold;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _IsBold = value;
                RaisePropertyChanged("IsBold");
            }
        }

        public bool IsUnderlined
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _IsUnderlined;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _IsUnderlined = value;
                RaisePropertyChanged("IsUnderlined");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both handlers ignore their arguments and raise Changed with a newly built model on
            // every call.
            Changed(GetModel());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleValueChanged(string value)
        {
            Changed(GetModel());
        }
    }
}
