using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker.Entities;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramViewLogical
    {
        /// <summary>
        /// The preflop diagram of the options' filter in the options' size; selectedBoardRange (169 cells), when
        /// given, keeps only the hands of that range; isLastActionRaise picks the raise or call diagram (both when null).
        /// </summary>
        public PreflopDiagramViewLogical(PreflopDiagramOptions options, StatisticsViewData data, StatisticsViewContext context,
            bool showFold, int foldSeenCount, bool? isLastActionRaise, bool[] selectedBoardRange)
        {
            _options = options;
            _data = data;
            _context = context;
            _showFold = showFold;
            _foldSeenCount = foldSeenCount;
            _isLastActionRaise = isLastActionRaise;
            if (selectedBoardRange != null)
            {
                _selectedBoardRange = new PreflopRangeHoldem
                {
                    PreflopHandNumbers = Enumerable.Range(0, selectedBoardRange.Length).Where(i => selectedBoardRange[i]).Select(i => (byte)i).ToList()
                };
            }

            _diagramSize = PreflopDiagramAllowedSizes.GetPreflopDiagramSize(options.SizeId) ?? PreflopDiagramAllowedSizes.GetMinSize();
            Cells = new List<PreflopDiagramCellRenderData>();
            PreflopRangeGroupDatas = new Dictionary<PreflopRangeGroup, PreflopRangeGroupData>();

            RefreshAllData();
        }
    }
}
