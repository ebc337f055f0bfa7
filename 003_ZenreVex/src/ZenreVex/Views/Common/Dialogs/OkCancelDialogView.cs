
namespace ZenreVex.Common
{
    public partial class OkCancelDialogView : DialogView
    {
    }
}
