/*
 * Exposes a WPF Rect as four separately bindable values. SetModel splits the rect into X, Y, Width
 * and Height, and each assignment raises its own PropertyChanged, so one call produces four
 * events. GetModel ignores the rect passed in and builds a new one from the current values, so
 * edits made through the properties appear only in the returned rect.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Common;

namespace ZenreVex.Common {

  public class RectViewModel : ViewModelBase<Rect> {

    private double _x;
    private double _y;
    private double _width;
    private double _height;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RectViewModel(Rect model) : base(model) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(Rect model) {
      X = model.X;
      Y = model.Y;
      Width = model.Width;
      Height = model.Height;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Rect GetModel(Rect model) {
      // The WPF Rect constructor throws an ArgumentException if Width or Height is negative.
      return new Rect(X, Y, Width, Height);
    }

    public double X {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _x;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _x = value;
        RaisePropertyChanged("X");
      }
    }

    public double Y {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _y;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _y = value;
        RaisePropertyChanged("Y");
      }
    }

    public double Width {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _width;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _width = value;
        RaisePropertyChanged("Width");
      }
    }

    public double Height {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _height;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _height = value;
        RaisePropertyChanged("Height");
      }
    }

    public Point Center {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        // Center is the midpoint of the box: X 10, Width 40, Y 0 and Height 20 give (30, 10).
        return new Point(X + Width / 2, Y + Height / 2);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      return GetModel().ToString();
    }

  }

}
