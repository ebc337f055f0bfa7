using ZenreVex.Model;

namespace ZenreVex.ParseAndProcess
{
    public partial class Hand
    {
        public Hand()
        {
        }

        /// <summary>
        /// The hand of a parsed hand history, not processed yet (see <see cref="Process"/>), in the game type of the
        /// configuration that it hits
        /// </summary>
        public Hand(HandParseResult parseResult, bool isDynamic, bool isPartial = false)
        {
            ParseResult = parseResult;
            IsDynamic = isDynamic;
            IsPartial = isPartial;
            TransferParseResult(parseResult);
            GameTypeOption = GameTypeHelper.GetGameTypeOption(this);
        }
    }
}
