using ObteTia.Commands;

namespace ZenreVex.Common
{
    public class OkCancelDialogView : DialogView
    {
    }
}
