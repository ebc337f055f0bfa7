using ZenreVex.Model;

namespace ZenreVex.Common {

  public partial class ColorRangeViewModel {
    /// <summary>A color range of the preflop diagram page (made by its list from the model); its picker exists before SetModel sets its color.</summary>
    public ColorRangeViewModel(ColorRange model) : base(model, false) {
      ColorPicker = new ColorPickerViewModel(model.Color);
      SetModel(model);
    }
  }

}
