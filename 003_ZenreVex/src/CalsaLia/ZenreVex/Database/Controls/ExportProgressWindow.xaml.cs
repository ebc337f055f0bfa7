using System.Windows;

namespace ZenreVex.Database
{
    public partial class ExportProgressWindow
    {
    }
}
