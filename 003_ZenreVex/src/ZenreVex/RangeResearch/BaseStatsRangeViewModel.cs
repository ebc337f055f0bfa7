using System;
using Common;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The base stats ranges of a range report, edited in the report's view; Changed is raised with each edit of a range.
    /// </summary>
    public class BaseStatsRangeViewModel : ViewModelBase<BaseStatsRange>
    {
        public BaseStatsRangeViewModel(BaseStatsRange model) : base(model)
        {
        }

        public event Action<BaseStatsRangeViewModel> Changed;

        public RangeViewModel VpipRange { get; set; }
        public RangeViewModel PfrRange { get; set; }
        public RangeViewModel VpipPfrDifference { get; set; }
        public RangeViewModel LimpRange { get; set; }
        public RangeViewModel HandsRange { get; set; }

        public override void SetModel(BaseStatsRange model)
        {
            base.SetModel(model);
            VpipRange = CreateRange(model.VpipRange);
            PfrRange = CreateRange(model.PfrRange);
            VpipPfrDifference = CreateRange(model.VpipPfrDifference);
            LimpRange = CreateRange(model.LimpRange);
            HandsRange = CreateRange(model.HandsRange);
        }

        public override BaseStatsRange GetModel(BaseStatsRange model)
        {
            model.VpipRange = VpipRange.GetModel();
            model.PfrRange = PfrRange.GetModel();
            model.VpipPfrDifference = VpipPfrDifference.GetModel();
            model.LimpRange = LimpRange.GetModel();
            model.HandsRange = HandsRange.GetModel();
            return model;
        }

        private RangeViewModel CreateRange(Range range)
        {
            var viewModel = new RangeViewModel(range);
            viewModel.Changed += x => Changed?.Invoke(this);
            return viewModel;
        }
    }
}
