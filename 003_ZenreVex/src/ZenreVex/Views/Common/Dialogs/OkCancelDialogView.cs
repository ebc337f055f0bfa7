
namespace ZenreVex.Common
{
    public class OkCancelDialogView : DialogView
    {
    }
}
