using System.Windows;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramCardsMarkers
    {
        public PreflopDiagramCardsMarkers(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }
    }

    public partial class PreflopDiagramT5Lines
    {
        public PreflopDiagramT5Lines(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }
    }
}
