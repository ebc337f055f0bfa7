/*
 * Hands out shared WPF font objects through static properties so callers reuse one instance rather
 * than building their own. The four typefaces are built once in the static constructor, which runs
 * before any static member of the class is first used, so their getters never return an unset
 * value. The Arial family works differently: it is created on its first read and then cached.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.Common {

  public class FontProvider {

    private static FontFamily _arial;
    private static Typeface _ArialTypeface;
    private static Typeface _arialTypefaceBold;
    private static Typeface _tahomaTypefaceBold;
    public static Typeface _roboto;

    public static FontFamily Arial {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        // The first read builds the family; every later read returns that same cached instance.
        if (_arial == null) {
          _arial = new FontFamily("Arial");
        }
        return _arial;
      }
    }

    public static Typeface ArialTypeface {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _ArialTypeface;
      }
    }

    public static Typeface ArialTypefaceBold {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _arialTypefaceBold;
      }
    }

    public static Typeface TahomaTypefaceBold {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _tahomaTypefaceBold;
      }
    }

    public static Typeface Roboto {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _roboto;
      }
    }

    /// <summary>
    /// Each typeface gets its own new FontFamily rather than the cached Arial family. All four use
    /// normal style and stretch, and they differ only in family name and in normal or bold weight.
    /// </summary>
    static FontProvider() {
      _ArialTypeface = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
      _arialTypefaceBold = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
      _tahomaTypefaceBold = new Typeface(new FontFamily("Tahoma"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
      _roboto = new Typeface(new FontFamily("Roboto"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
    }

  }
}
