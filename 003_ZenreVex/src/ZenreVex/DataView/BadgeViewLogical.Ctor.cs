using ZenreVex.Model;

#nullable enable

namespace ZenreVex.DataView;

public partial class BadgeViewLogical
{
    public BadgeViewLogical(Badge badge)
    {
        _badge = badge;
        DisplayTooltip = true;
    }
}
