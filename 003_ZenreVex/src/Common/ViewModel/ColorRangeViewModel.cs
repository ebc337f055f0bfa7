/*
 * Holds a ColorRange for editing, with its color in a color picker and its range in a child
 * RangeViewModel. SetModel copies the model in, and GetModel writes both parts back into the
 * passed model and returns that same instance.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Common {

  public partial class ColorRangeViewModel : ViewModelBase<ColorRange> {

    private RangeViewModel _range;
    private ColorPickerViewModel _colorPicker;
    private string _color;

    public override void SetModel(ColorRange model) {
      // ColorPicker must already be set before this call, because it is only dereferenced here and
      // never created.
      ColorPicker.SelectedColor = model.Color;
      // Each SetModel replaces Range with a new RangeViewModel, so bindings receive a Range change
      // notification.
      Range = new RangeViewModel(model.Range, null, null);
    }

    public override ColorRange GetModel(ColorRange model) {
      model.Color = ColorPicker.SelectedColor;
      model.Range = Range.GetModel();
      return model;
    }

    public RangeViewModel Range {
      get {
        return _range;
      }
      set {
        _range = value;
        RaisePropertyChanged("Range");
      }
    }

    public ColorPickerViewModel ColorPicker {
      get {
        return _colorPicker;
      }
      set {
        _colorPicker = value;
        RaisePropertyChanged("ColorPicker");
      }
    }

    public string Color {
      get {
        return _color;
      }
      set {
        _color = value;
        RaisePropertyChanged("Color");
      }
    }

  }

}
