/*
 * A user control exposing three bindable booleans, IsFlop, IsTurn and IsRiver, each false by
 * default, which a parent view can set or bind.
 */
using Common;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.FilterEditor {
  /// <summary>
  /// Interaction logic for HandValueFlagsView.xaml
  /// </summary>
  public partial class HandValueFlagsView : UserControl {
    /// <summary>
    /// Registered as a dependency property so it can be a binding or style target; bindings call
    /// SetValue directly and bypass the CLR wrapper, so the wrapper must stay a plain forwarder.
    /// </summary>
    public static readonly DependencyProperty IsRiverProperty =
        DependencyProperty.Register(nameof(IsRiver), typeof(bool), typeof(HandValueFlagsView), new PropertyMetadata(false));

    public bool IsRiver {
      get => (bool)GetValue(IsRiverProperty);
      set => SetValue(IsRiverProperty, value);
    }

    public static readonly DependencyProperty IsTurnProperty =
        DependencyProperty.Register(nameof(IsTurn), typeof(bool), typeof(HandValueFlagsView), new PropertyMetadata(false));

    public bool IsTurn {
      get => (bool)GetValue(IsTurnProperty);
      set => SetValue(IsTurnProperty, value);
    }

    public static readonly DependencyProperty IsFlopProperty =
        DependencyProperty.Register(nameof(IsFlop), typeof(bool), typeof(HandValueFlagsView), new PropertyMetadata(false));

    public bool IsFlop {
      get => (bool)GetValue(IsFlopProperty);
      set => SetValue(IsFlopProperty, value);
    }
  }
}
