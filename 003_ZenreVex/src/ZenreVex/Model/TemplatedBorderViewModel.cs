/*
 * Wraps a TemplatedBorder record for binding, holding its name and a nested
 * BorderOptionsViewModel. SetModel builds a fresh options view model from the record's options,
 * and GetModel writes the name and the options' own GetModel result back onto a given record. Any
 * property change inside the options view model reaches OnBorderOptionsPropertyChanged, which
 * saves the whole record through MultyEntityExtensions.SaveEntity.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
	public class TemplatedBorderViewModel : ViewModelBase<TemplatedBorder>, IHasEditableMode
	{
		private string name;
		private BorderOptionsViewModel borderOptions;
		private bool isInEditMode;
		private ICommand enableEditModeCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(TemplatedBorder model)
		{
			Name = model.Name;
			// Assigning through the property rather than the field is what subscribes the new
			// options object to change notifications.
			BorderOptions = new BorderOptionsViewModel(model.BorderOptions);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TemplatedBorder GetModel(TemplatedBorder model)
		{
			model.Name = Name;
			model.BorderOptions = BorderOptions.GetModel();
			return model;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				name = value;
				RaisePropertyChanged(nameof(Name));
			}
		}
		public BorderOptionsViewModel BorderOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return borderOptions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				borderOptions = value;
				// The property is read after assignment, so a null value throws here; each
				// assignment adds a handler to the incoming object.
				BorderOptions.PropertyChanged += OnBorderOptionsPropertyChanged;
				RaisePropertyChanged(nameof(BorderOptions));
			}
		}
		public bool IsInEditMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isInEditMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isInEditMode = value;
				RaisePropertyChanged(nameof(IsInEditMode));
			}
		}
		public ICommand EnableEditModeCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enableEditModeCommand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enableEditModeCommand = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableEditMode()
		{
			IsInEditMode = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBorderOptionsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any nested property, whatever its name, saves the full record built by the
			// parameterless GetModel.
			MultyEntityExtensions.SaveEntity(GetModel());
		}
	}
}
