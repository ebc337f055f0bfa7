using System.Windows;
using DalronexMaterialDesignControlsLib;

namespace ZenreVex.Database
{
    public partial class ExportProgressWindow
    {
    }
}
