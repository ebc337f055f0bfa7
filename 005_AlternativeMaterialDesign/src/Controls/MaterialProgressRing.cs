using System.Windows;
using System.Windows.Controls;

namespace ObteTia.Controls
{
    /// <summary>
    /// Spinning ring shown while something loads
    /// </summary>
    public class MaterialProgressRing : Control
    {
        static MaterialProgressRing()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaterialProgressRing), new FrameworkPropertyMetadata(typeof(MaterialProgressRing)));
        }
    }
}
