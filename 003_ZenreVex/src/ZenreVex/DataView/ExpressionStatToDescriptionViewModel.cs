/*
 * Adds no members of its own, so every conversion uses only what the inherited markup converter
 * provides.
 */
#region

using ZenreVex.Common;

#endregion

namespace ZenreVex.DataView
{
    public class ExpressionStatToDescriptionViewModel : global::Common.MarkupConverter
    {
    }
}
