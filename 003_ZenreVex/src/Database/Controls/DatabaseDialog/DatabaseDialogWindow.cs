using ObteTia;

namespace ZenreVex.Database
{
    public partial class DatabaseDialogWindow : MaterialWindow
    {
    }
}
