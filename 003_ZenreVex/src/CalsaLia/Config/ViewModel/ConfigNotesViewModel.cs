/*
 * Moves a notes display setup between a ConfigNotes model and bindable properties. SetModel copies
 * the font sizes and wraps each stored color in a new ColorPickerViewModel. GetModel writes the
 * sizes and each picker's SelectedColor back into the model it is given. Each setter except the
 * one for AvailableFontSizes raises a change notice with its property's name, so bound views
 * refresh.
 */
using System.Collections.Generic;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.DataView;

namespace ZenreVex.Config
{
	public partial class ConfigNotesViewModel : ConfigViewModelBase<ConfigNotes>
	{
		public override void SetModel(ConfigNotes model)
		{
			NotesFontSize = model.NotesFontSize;
			// A new picker is made on each load and assigned through the setter, so the change
			// notice fires and bindings move to the new picker.
			NotesForeground = new ColorPickerViewModel(model.NotesForeground);
			DateFontSize = model.DateFontSize;
			DateForeground = new ColorPickerViewModel(model.DateForeground);
			Background = new ColorPickerViewModel(model.Background);
			SeparatorBrush = new ColorPickerViewModel(model.SeparatorBrush);
			StatNoteMarkerBrush = new ColorPickerViewModel(model.StatNoteMarkerBrush);
		}

		/// <summary>
		/// Changes and returns the same instance it was given; model members not set here keep
		/// their old values.
		/// </summary>
		public override ConfigNotes GetModel(ConfigNotes model)
		{
			model.NotesFontSize = NotesFontSize;
			model.NotesForeground = NotesForeground.SelectedColor;
			model.DateFontSize = DateFontSize;
			model.DateForeground = DateForeground.SelectedColor;
			model.Background = Background.SelectedColor;
			model.SeparatorBrush = SeparatorBrush.SelectedColor;
			model.StatNoteMarkerBrush = StatNoteMarkerBrush.SelectedColor;
			return model;
		}

		/// <summary>
		/// This setter raises no change notice, so a view already bound to the old list will not
		/// see a new one.
		/// </summary>
		private List<double> _availableFontSizes;

		public List<double> AvailableFontSizes
		{
			get { return _availableFontSizes; }
			set { _availableFontSizes = value; }
		}

		private double _notesFontSize;

		public double NotesFontSize
		{
			get { return _notesFontSize; }
			set
			{
				_notesFontSize = value;
				// The string must match the property name exactly, or bound controls will not
				// update.
				RaisePropertyChanged("NotesFontSize");
			}
		}

		private ColorPickerViewModel _notesForeground;

		public ColorPickerViewModel NotesForeground
		{
			get { return _notesForeground; }
			set
			{
				_notesForeground = value;
				RaisePropertyChanged("NotesForeground");
			}
		}

		private double _dateFontSize;

		public double DateFontSize
		{
			get { return _dateFontSize; }
			set
			{
				_dateFontSize = value;
				RaisePropertyChanged("DateFontSize");
			}
		}

		private ColorPickerViewModel _dateForeground;

		public ColorPickerViewModel DateForeground
		{
			get { return _dateForeground; }
			set
			{
				_dateForeground = value;
				RaisePropertyChanged("DateForeground");
			}
		}

		private ColorPickerViewModel _background;

		public ColorPickerViewModel Background
		{
			get { return _background; }
			set
			{
				_background = value;
				RaisePropertyChanged("Background");
			}
		}

		private ColorPickerViewModel _separatorBrush;

		public ColorPickerViewModel SeparatorBrush
		{
			get { return _separatorBrush; }
			set
			{
				_separatorBrush = value;
				RaisePropertyChanged("SeparatorBrush");
			}
		}

		private ColorPickerViewModel _statNoteMarkerBrush;

		public ColorPickerViewModel StatNoteMarkerBrush
		{
			get { return _statNoteMarkerBrush; }
			set
			{
				_statNoteMarkerBrush = value;
				RaisePropertyChanged("StatNoteMarkerBrush");
			}
		}

		/// <summary>
		/// Neither SetModel nor GetModel touches this UI element.
		/// </summary>
		private FrameworkElement _preview;

		public FrameworkElement Preview
		{
			get { return _preview; }
			set
			{
				_preview = value;
				RaisePropertyChanged("Preview");
			}
		}
	}
}
