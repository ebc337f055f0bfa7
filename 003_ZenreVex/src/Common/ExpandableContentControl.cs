/*
 * Provides a WPF control holding a base element, an expandable element and an IsExpanded flag,
 * plus a view model that mirrors a FontOptions model for binding. SetModel copies size,
 * foreground, bold and underline out of the model, and GetModel writes them back into a supplied
 * model, with each property setter raising PropertyChanged. Foreground can be set directly or
 * through a color picker view model that is created on first access and writes its selections back
 * into Foreground.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZenreVex.Common
{
    public class ExpandableContentControl : Control
    {
        public static readonly DependencyProperty BaseContentProperty = DependencyProperty.Register("BaseContent", typeof(UIElement), typeof(ExpandableContentControl), new PropertyMetadata(null));

        public UIElement BaseContent
        {
            get { return (UIElement) GetValue(BaseContentProperty); }
            set { SetValue(BaseContentProperty, value); }
        }

        public static readonly DependencyProperty ExpandableContentProperty = DependencyProperty.Register("ExpandableContent", typeof(UIElement), typeof(ExpandableContentControl), new PropertyMetadata(null));
        /// <summary>
        /// Starts as true, so the control counts as expanded until something sets it false.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(ExpandableContentControl), new PropertyMetadata(true));

        public UIElement ExpandableContent
        {
            get { return (UIElement) GetValue(ExpandableContentProperty); }
            set { SetValue(ExpandableContentProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool) GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void contentOnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            // Clears IsExpanded when the two elements' combined desired width differs from the
            // actual width by more than 0.0001; the tolerance keeps floating-point noise from
            // counting as a mismatch.
            if(Math.Abs(BaseContent.DesiredSize.Width + ExpandableContent.DesiredSize.Width - ActualWidth) > 0.0001)
                IsExpanded = false;
        }
    }

    public partial class FontOptionsViewModel : global::Common.ViewModelBase<FontOptions>, global::Common.IHasChangedEvent<FontOptionsViewModel>
    {
        /// <summary>
        /// One list is shared by every instance and returned as is by AvailableFontSizes, so a
        /// change to it shows in all instances.
        /// </summary>
        private static readonly List<double> availableFontSizes;

        private double fontSize;

        public List<double> AvailableFontSizes
        {
            get { return availableFontSizes; }
        }

        public double FontSize
        {
            get
            {
                return fontSize;
            }

            // Raises the notification even when the value does not change.
            set
            {
                fontSize = value;

                RaisePropertyChanged("FontSize");
            }
        }

        private string foreground;

        public string Foreground
        {
            get
            {
                return foreground;
            }

            set
            {
                foreground = value;

                RaisePropertyChanged("Foreground");
            }
        }

        private bool isBold;

        public bool IsBold
        {
            get
            {
                return isBold;
            }

            set
            {
                isBold = value;

                RaisePropertyChanged("IsBold");
            }
        }

        private bool isUnderlined;

        public bool IsUnderlined
        {
            get
            {
                return isUnderlined;
            }

            set
            {
                isUnderlined = value;

                RaisePropertyChanged("IsUnderlined");
            }
        }

        /// <summary>
        /// Each assignment goes through a property setter, so loading a model raises four
        /// PropertyChanged notifications.
        /// </summary>
        public override void SetModel(FontOptions model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            FontSize = model.FontSize;
            Foreground = model.Foreground;
            IsBold = model.IsBold;
            IsUnderlined = model.IsUnderlined;
        }

        private ColorPickerViewModel foregroundColor;
        /// <summary>
        /// The getter builds the picker on first read, but the setter stores a value without
        /// calling initColors.
        /// </summary>
        public ColorPickerViewModel ForegroundPicker
        {
            get
            {
                if (foregroundColor == null) initColors();

                return foregroundColor;
            }
            set
            {
                foregroundColor = value;
                RaisePropertyChanged("ForegroundPicker");
            }
        }

        private void initColors()
        {
            // The picker is seeded from the base Model's Foreground rather than from this view
            // model's Foreground.
            foregroundColor = new ColorPickerViewModel(Model.Foreground);
            // Selections made in the picker flow back into Foreground, which then raises its own
            // notification.
            foregroundColor.SelectedColorChanged += OnForegroundChanged;
        }

        private void OnForegroundChanged(string newColorValue)
        {
            Foreground = newColorValue;
        }

        /// <summary>
        /// Writes into the caller's instance and returns that same object, not a copy.
        /// </summary>
        public override FontOptions GetModel(FontOptions model)
        {
            model.FontSize = FontSize;
            model.Foreground = Foreground;
            model.IsBold = IsBold;
            model.IsUnderlined = IsUnderlined;
            return model;
        }

        #region Private Event Handlers

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Changed != null)
                Changed(this);
        }
        #endregion

        public event Action<FontOptionsViewModel> Changed;

        static FontOptionsViewModel()
        {
            // Sixteen sizes in ascending order, in steps of one up to 16, then wider steps up to
            // 30.
            availableFontSizes = new List<double> { 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 20, 22, 24, 26, 30 };
        }
    }
}
