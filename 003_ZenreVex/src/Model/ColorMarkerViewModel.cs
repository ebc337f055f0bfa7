/*
 * Binds a ColorMarker for editing. SetModel copies the colour, description and IsReg flag into
 * properties that raise change notifications, and GetModel writes them back into the model it is
 * given and returns that model. The colour goes through a ColorPickerViewModel on the way in and
 * comes back out as its SelectedColor.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using Common;

namespace ZenreVex.Config
{
	public class ColorMarkerViewModel : ViewModelBase<ColorMarker>
	{
		ColorPickerViewModel color;
		string description;
		bool isReg;

		public ColorMarkerViewModel(ColorMarker model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{
			
		}

		public override void SetModel(ColorMarker model)
		{
			// A new picker is built on every SetModel, which replaces any earlier picker and
			// raises a Color change.
			Color = new ColorPickerViewModel(model.Color);
			Description = model.Description;
			IsReg = model.IsReg;
		}

		public override ColorMarker GetModel(ColorMarker model)
		{
			// Color is assigned only in SetModel or through its setter, so one of those must run
			// before this line.
			model.Color = Color.SelectedColor;
			model.Description = Description;
			model.IsReg = IsReg;
			return model;
		}

		public ColorPickerViewModel Color
		{
			get { return color; }
			set
			{
				color = value;
				RaisePropertyChanged(nameof(Color));
			}
		}

		public string Description
		{
			get { return description; }
			set
			{
				description = value;
				RaisePropertyChanged(nameof(Description));
			}
		}

		public bool IsReg
		{
			get { return isReg; }
			set
			{
				isReg = value;
				RaisePropertyChanged(nameof(IsReg));
			}
		}
	}
}
