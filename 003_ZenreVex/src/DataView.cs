/*
 * Builds the WPF content for descriptions and cards. AutoDescriptionView and
 * DisplayOptionsDescriptionView show a model's description view once on initialization. They
 * rebuild it on a later Loaded event only after a flag marks it as stale. The two converters let
 * bindings turn a display-options view model or a filter container into such content.
 * ConfigFilterDescription is a lazily loaded singleton of layout values and fonts. CardView draws
 * one card as a rounded rectangle with its rank centered, sized from its own CardWidth or, when
 * that is zero, from ConfigHandView.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Common;
using static Common.Workflow;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
namespace ZenreVex.DataView
{
    public partial class AutoDescriptionView : ContentControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // When filter is null, the control gets no content, no save subscription and no Loaded
            // handler.
            if (this.filter == null)
            {
                return;
            }
            // Saving a filter only sets a flag here. The rebuild waits until the control is next
            // loaded into a visual tree, so a hidden view is not rebuilt on every save.
            EventAggregator.GetEvent<MultiEntitySaved<Filter>>().Subscribe(new Action<Filter>(this.OnFilterSaved));
            this.Content = this.filter.GetDescriptionView(this.autoExpand);
            this.Loaded += this.OnLoaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFilterSaved(Filter filter)
        {
            // Only saves of the same filter Id mark this view as stale. Saves of other filters are
            // ignored.
            if (filter.Id == this.filter.Id)
            {
                this.isUpdateRequired = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire many times. The description is rebuilt only when a save arrived
            // since the last build, and clearing the flag afterwards stops repeated rebuilds.
            if (!this.isUpdateRequired)
            {
                return;
            }
            this.Content = this.filter.GetDescriptionView(this.autoExpand);
            this.isUpdateRequired = false;
        }

        private readonly Filter filter;

        private readonly bool autoExpand;

        private bool isUpdateRequired;
    }

    public class DisplayOptionsDescriptionView : ContentControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisplayOptionsDescriptionView(DisplayOptionsViewModel viewModel)
        {
            this.DisplayOptionsVeiwModel = viewModel;
        }

        public DisplayOptionsViewModel DisplayOptionsVeiwModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.displayOptionsVeiwModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.displayOptionsVeiwModel = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.Loaded += this.OnLoaded;
            // The parent is cast to a ToolTip here, and that ToolTip's Opened event is subscribed.
            this.Parent.Cast<ToolTip>().Opened += this.OnToolTipOpened;
            // A model in its default state leaves Content unset, so nothing is shown for untouched
            // display options.
            if (this.DisplayOptionsVeiwModel.GetModel().IsDefault())
            {
                return;
            }
            Content = this.DisplayOptionsVeiwModel.GetModel().GetDescriptionView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Like AutoDescriptionView, rebuilding is deferred to Loaded and happens only when
            // RequiresUpdate has been set to true.
            if (!this.RequiresUpdate)
            {
                return;
            }
            this.Content = this.DisplayOptionsVeiwModel.GetModel().GetDescriptionView();
            this.RequiresUpdate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnToolTipOpened(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnToolTipClosing(object sender, ToolTipEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkUpdateRequired()
        {
            this.RequiresUpdate = true;
        }

        private DisplayOptionsViewModel displayOptionsVeiwModel;

        /// <summary>
        /// This is a public flag. Setting it to true makes the next Loaded event replace Content
        /// with a fresh description view.
        /// </summary>
        public bool RequiresUpdate;
    }

    public class DisplayOptionsToDescriptionConverter : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[1] is checked for IHasIsDisplayOptionsHidden. When it reports hidden, the
            // text "Locked" is returned instead of a view. Otherwise values[0] must be a
            // DisplayOptionsViewModel, or the cast throws.
            if (values[1] is IHasIsDisplayOptionsHidden && ((IHasIsDisplayOptionsHidden)values[1]).IsDisplayOptionsHidden)
            {
                return "Locked";
            }
            // Each conversion creates a new view control.
            return new DisplayOptionsDescriptionView((DisplayOptionsViewModel)values[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // This converter is one-way only, so a binding that tries to convert back fails.
            throw new NotSupportedException();
        }
    }

    public class FilterContainerToDescriptionConverter : MarkupConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IFilterContainer filterContainer = value as IFilterContainer;
            if (filterContainer == null)
            {
                return null;
            }
            // A filter Id that finds no filter gives null instead of an exception. The view is
            // requested with autoExpand set to true.
            return MultyEntityExtensions.GetFilter(filterContainer.FilterId)?.GetDescriptionView(true);
        }
    }

    [Serializable]
    public partial class ConfigFilterDescription : SingleFileObject<ConfigFilterDescription>
    {
        /// <summary>
        /// Each read wraps the current singleton's font in a new FontOptionsViewModel, so callers
        /// never share one wrapper instance.
        /// </summary>
        public static FontOptionsViewModel DetailsFontStatic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new FontOptionsViewModel(ConfigFilterDescription.I.DetailsFont);
            }
        }

        public static FontOptionsViewModel OpearatorsFontStatic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new FontOptionsViewModel(ConfigFilterDescription.I.OperatorsFont);
            }
        }

        public static ConfigFilterDescription I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This is the same lazy create-then-Load caching that the other config classes
                // use.
                return ConfigFilterDescription.configFilterDescription ?? (ConfigFilterDescription.configFilterDescription = new ConfigFilterDescription().Load());
            }
        }

        private static ConfigFilterDescription configFilterDescription;

        public string Indent;

        public double LineGap;

        public double LineHeight;

        public FontOptions Header1;

        public FontOptions Header2;

        public FontOptions PlayersActionFont;

        public FontOptions VillainsActionFont;

        public FontOptions StreetFont;

        public FontOptions DetailsFont;

        public FontOptions FootnoteFont;

        public FontOptions FilterNameFont;

        public FontOptions OperatorsFont;

        public FontOptions TitleFont;

        public FontOptions DisplayOptionsFont;
    }

    public partial class CardView : FrameworkElement
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCardWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CardView cardView = (CardView)d;
            // CardWidth counts as unset when it is within 1E-05 of zero, and the configured
            // CardsWidth is used instead. Height always follows width, so CardWidth 30 gives
            // Height 30 × 1.42 = 42.6.
            cardView.Width = (cardView.CardWidth.IsAlmostZero(1E-05) ? ConfigHandView.I.CardsWidth : cardView.CardWidth);
            cardView.Height = cardView.Width * CardView.HeightToWidthRatio;
        }

        public Card Card
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Card)base.GetValue(CardView.CardProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(CardView.CardProperty, value);
            }
        }

        public double CardWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)base.GetValue(CardView.CardWidthProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(CardView.CardWidthProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CardView()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The change callback fires only when CardWidth moves away from its default, so a card
            // that never sets it is sized here from the config.
            this.Width = (this.CardWidth.IsAlmostZero(1E-05) ? ConfigHandView.I.CardsWidth : this.CardWidth);
            this.Height = this.Width * CardView.HeightToWidthRatio;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRender(DrawingContext dc)
        {
            ConfigHandView configHandView = ConfigHandView.I;
            // The background is a rectangle over the whole card with corner radii of 3. Its brush
            // depends on the card's suit and comes from the shared BrushCache. Card must be set
            // before rendering.
            dc.DrawGeometry(CardView.CardBrushCache.GetBrush(configHandView.GetCardBackground(this.Card.Suit)), null, new RectangleGeometry(new Rect(0.0, 0.0, Width, Height), 3.0, 3.0));
            // The card's Width is passed as the font size of the rank text.
            FormattedText formattedText = new FormattedText(this.Card.RankAbbreviation, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, FontProvider.TahomaTypefaceBold, Width, CardView.CardBrushCache.GetBrush(configHandView.CardsAbbreviationForeground));
            // The text is centered by taking half of the free space on each axis. For example, a
            // 30-wide card with 12-wide text draws at x = (30 − 12) / 2 = 9.
            dc.DrawText(formattedText, new Point((Width - formattedText.Width) / 2.0, (Height - formattedText.Height) / 2.0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CardView()
        {
            CardView.CardBrushCache = new BrushCache();
            CardView.HeightToWidthRatio = 1.42;
            CardView.CardProperty = DependencyProperty.Register("Card", typeof(Card), typeof(CardView), new PropertyMetadata(null));
            // The CardWidth default of 0.0 is the "use configured width" value that
            // OnCardWidthChanged and OnInitialized check for.
            CardView.CardWidthProperty = DependencyProperty.Register("CardWidth", typeof(double), typeof(CardView), new PropertyMetadata(0.0, CardView.OnCardWidthChanged));
        }

        public static BrushCache CardBrushCache;

        public static readonly DependencyProperty CardProperty;

        public static readonly DependencyProperty CardWidthProperty;

        /// <summary>
        /// This ratio is shared by every card and is set to 1.42 in the static constructor.
        /// </summary>
        public static double HeightToWidthRatio;
    }
}
