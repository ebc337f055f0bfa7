/*
 * Gives XAML the current screen height times Ratio: a Ratio of 0.5 on a 1080-pixel-high screen
 * yields 540.
 */
using System;
using System.Windows.Markup;

namespace ZenreVex.Common {

  public class ScreenHeightProvider : MarkupExtension {

    public double Ratio { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider) {
      return (global::Common.ScreenSizeProvider.GetScreenSize()).Height * Ratio;
    }
  }

}
