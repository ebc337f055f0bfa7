using Common;
using ZenreVex.Common;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The base stats ranges of a range report, edited in the report's view.
    /// </summary>
    public class BaseStatsRangeViewModel : ViewModelBase<BaseStatsRange>
    {
        public BaseStatsRangeViewModel(BaseStatsRange model) : base(model)
        {
        }

        public Range VpipRange { get; set; }
        public Range PfrRange { get; set; }
        public Range VpipPfrDifference { get; set; }
        public Range LimpRange { get; set; }
        public Range HandsRange { get; set; }

        public override void SetModel(BaseStatsRange model)
        {
            base.SetModel(model);
            VpipRange = model.VpipRange;
            PfrRange = model.PfrRange;
            VpipPfrDifference = model.VpipPfrDifference;
            LimpRange = model.LimpRange;
            HandsRange = model.HandsRange;
        }

        public override BaseStatsRange GetModel(BaseStatsRange model)
        {
            model.VpipRange = VpipRange;
            model.PfrRange = PfrRange;
            model.VpipPfrDifference = VpipPfrDifference;
            model.LimpRange = LimpRange;
            model.HandsRange = HandsRange;
            return model;
        }
    }
}
