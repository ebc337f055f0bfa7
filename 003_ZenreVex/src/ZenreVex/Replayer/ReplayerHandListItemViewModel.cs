/*
 * Wraps one replayer hand list item for display and drag-and-drop: it shows the hand's result as
 * coloured text with a currency suffix, tracks marked and selected flags with change
 * notifications, and hands out the underlying Hand when dragged. The brushes and the marked-hands
 * provider are created once, in the static constructor, and shared by all instances.
 */
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Database;

namespace ZenreVex.Replayer
{
    public partial class ReplayerHandListItemViewModel : ObservableObject, IDragSource
    {
        private static Brush WinBrush;
        private static Brush LossBrush;
        private readonly ReplayerHandListItem replayerHand;
        private bool isMarked;
        private bool isSelected;
        private static readonly IMarkedHandsProvider markedHandsProvider;

        static ReplayerHandListItemViewModel()
        {
            WinBrush = "#11bb73".ToBrush();
            LossBrush = "#e53e74".ToBrush();

            markedHandsProvider = Workflow.GetOrThrow<IMarkedHandsProvider>();
        }

        public static ReplayerHandListItemViewModel FromHand(Hand hand, string heroname) 
            => new ReplayerHandListItemViewModel(ReplayerHandListItem.Fromhand(hand, heroname), markedHandsProvider.IsHandMarked(hand));

        public ReplayerHandListItem Model { get { return replayerHand; } }

        public bool IsMarked
        {
            get { return isMarked; }
            set
            {
                isMarked = value;
                RaisePropertyChanged("IsMarked");
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// If the hero did not put money in voluntarily, the final pot is shown instead of the
        /// hero's result; for example, a hero who did and won 12.5 gets "12.50" followed by the
        /// currency abbreviation.
        /// </summary>
        public string AmountText
        {
            get
            {
                double model;

                if (!Model.HeroDidVpip)
                    model = Model.FinalPot.Rounded(2);
                else
                    model = Model.HeroAmountWon.Rounded(2);

                return model.ToString("F2") + Model.Hand.Currency.ToAbbreviation();
            }
        }

        /// <summary>
        /// A zero result counts as a win, so break-even hands get the win brush; hands where the
        /// hero did not put money in voluntarily stay white.
        /// </summary>
        public Brush Foreground
        {
            get
            {
                if (Model.HeroDidVpip)
                {
                    if (Model.HeroAmountWon >= 0)
                        return WinBrush;

                    return LossBrush;
                }

                return Brushes.White;
            }
        }

        /// <summary>
        /// The drag payload is the Hand itself, not this view model.
        /// </summary>
        public object GetDragData() {
            return Model.Hand;
        }
    }
}
