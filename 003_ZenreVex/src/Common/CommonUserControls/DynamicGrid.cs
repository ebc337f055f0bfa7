using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Grid whose rows and columns are set by the code that fills it.
    /// </summary>
    public class DynamicGrid : Grid
    {
    }
}
