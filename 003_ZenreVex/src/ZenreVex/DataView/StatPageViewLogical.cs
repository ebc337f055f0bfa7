/*
 * Builds stats pages with a StatsPagePanel as root view; AddChild appends each child to that
 * panel's Children, so rootView should come from GetRootView.
 */
using ZenreVex.Common;
using System.Windows;

namespace ZenreVex.DataView {
  public class StatPageViewLogical : FrameworkElementLogical {
    public string Header;

    public override FrameworkElement GetRootView() {
      return new StatsPagePanel();
    }

    public override void AddChild(FrameworkElement rootView, FrameworkElement child) {
      (rootView as StatsPagePanel).Children.Add(child);
    }
  }
}
