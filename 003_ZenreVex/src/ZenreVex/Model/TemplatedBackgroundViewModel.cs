/*
 * Wraps a TemplatedBackground record for binding, exposing name, background, edit mode and a
 * colour picker as properties that raise change notifications. SetModel copies the record in and
 * pushes its background into the picker, while GetModel writes name and background back onto a
 * given record. Every assignment that changes Background, whether from SetModel, OnColorChanged or
 * a binding, passes the result of the parameterless GetModel to MultyEntityExtensions.SaveEntity
 * before notifying.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
	public class TemplatedBackgroundViewModel : ViewModelBase<TemplatedBackground>, IHasEditableMode
	{
		private string name;
		private string background;
		private bool isInEditMode;
		private ColorPickerViewModel backgroundPicker;
		private ICommand enableEditModeCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(TemplatedBackground model)
		{
			// Background goes through its setter, so loading a record whose background differs
			// from the current value also triggers a save.
			this.Name = model.Name;
			this.Background = model.Background;
			// BackgroundPicker must already be assigned, since nothing in this class creates it; a
			// null picker throws here.
			this.BackgroundPicker.SelectedColor = model.Background;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TemplatedBackground GetModel(TemplatedBackground model)
		{
			model.Background = this.Background;
			model.Name = this.Name;
			return model;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
				this.RaisePropertyChanged(nameof(Name));
			}
		}
		public string Background
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.background;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] 
			set
			{
				// Compared before assigning so the save runs only on a real change; assigning the
				// same string again, null included, just re-raises the notification.
				bool changed = this.background != value;
				this.background = value;
				if (changed)
					MultyEntityExtensions.SaveEntity(this.GetModel());
				this.RaisePropertyChanged(nameof(Background));
			}
		}
		public bool IsInEditMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isInEditMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isInEditMode = value;
				this.RaisePropertyChanged(nameof(IsInEditMode));
			}
		}

		public ColorPickerViewModel BackgroundPicker
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.backgroundPicker;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.backgroundPicker = value;
				this.RaisePropertyChanged(nameof(BackgroundPicker));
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
				// Unlike the other setters this raises no change notification, so a binding that
				// already read the command will not see a later assignment.
				enableEditModeCommand = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnColorChanged(string color)
		{
			this.Background = color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableEditMode()
		{
			this.IsInEditMode = true;
		}
	}
}
