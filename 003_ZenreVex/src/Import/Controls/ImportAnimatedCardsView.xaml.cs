/*
 * Plays the import screen's card-stacking animations by adding Image children to RootGrid in code
 * and sliding them with TranslateTransforms. Once loaded, the control subscribes to four
 * import-stage events of its ImportViewModel. Each handler either adds new cards or animates cards
 * added earlier, finding them by their position in RootGrid.Children. Because cards are found by
 * index, the handlers depend on the order in which earlier steps added children: a ground shadow
 * first, then each card followed by its own shadow image. Handlers that start a fresh stage clear
 * the grid and rebuild from index 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Common;

namespace ZenreVex.Import
{
    public partial class ImportAnimatedCardsView : UserControl
    {
        /// <summary>
        /// Base pack URI for every image; CreateCard appends the image name plus .png, and
        /// CreateShadow appends its own file name.
        /// </summary>
        private const string CardsFolder =
            "pack://application:,,,/calsalia;component\\Resources\\Icons\\AltaNor\\ImportCards\\";

        /// <summary>
        /// Length in milliseconds of a full slide; fan-out moves and fades use half of it, 400 ms
        /// at the default.
        /// </summary>
        private int animDuration = 800;

        public ImportAnimatedCardsView()
        {
            InitializeComponent();
            Loaded += OnViewLoaded;
        }

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps a later reload from subscribing to the view model events a
            // second time and replaying the intro.
            Loaded -= OnViewLoaded;
            // Direct cast: a DataContext of another type throws InvalidCastException, and a null
            // one makes the next line throw NullReferenceException.
            var vm = (ImportViewModel) DataContext;
            vm.FirstLightImportStarted += OnFirstLightImportStarted;
            vm.NotFirstLightImportStarted += OnLightImportStarted;
            vm.BuildStatsAfterLightImportStarted += OnBuildStatsAfterLightImportStarted;
            vm.BuildStatsWithoutLightImportStarted += OnBuildStatsStarted;
            // The intro stack is built only for an empty database; otherwise the grid stays empty
            // until an event handler fills it.
            if (!vm.IsDatabaseEmpty) return;

            var shadow = CreateShadow();

            // Creation order fixes the child indexes: ground shadow 0, card3 at 1 with its shadow
            // at 2, card2 at 3 and 4, card1 at 5 and 6.
            var transform3 = CreateCardTransform(3);
            var transform2 = CreateCardTransform(2);
            var transform1 = CreateCardTransform(1);

            // All three cards fall from above to their rest place together; when card1's fall
            // completes, card1 fans to (-50,-160), card2 to (-25,-80), and the shadows at indexes
            // 2 and 4 fade in, leaving card3 at the base.
            AnimateVertically(0, transform1, EasingMode.EaseOut, animDuration, () =>
            {
                AnimateVertically(-160, transform1, EasingMode.EaseInOut, animDuration / 2);
                AnimateHorizontally(-50, transform1, EasingMode.EaseInOut, animDuration / 2);
                AnimateVertically(-80, transform2, EasingMode.EaseInOut, animDuration / 2);
                AnimateHorizontally(-25, transform2, EasingMode.EaseInOut, animDuration / 2);
                GetCardContainer(2).AnimateOpacity(1, animDuration / 2,
                    new ExponentialEase {EasingMode = EasingMode.EaseInOut}, FillBehavior.HoldEnd, null, 0);
                GetCardContainer(4).AnimateOpacity(1, animDuration / 2,
                    new ExponentialEase {EasingMode = EasingMode.EaseInOut}, FillBehavior.HoldEnd, null, 0);
            });
            AnimateVertically(0, transform2, EasingMode.EaseOut, animDuration);
            AnimateVertically(0, transform3, EasingMode.EaseOut, animDuration);
            shadow.Opacity = 0;
            shadow.AnimateOpacity(1, animDuration / 2, null, FillBehavior.HoldEnd, null, animDuration / 2);
        }

        /// <summary>
        /// BeginAnimation replaces any running X animation on the transform with an exponential
        /// ease to the target; onCompleted runs when that animation's Completed fires. X and Y are
        /// separate animations, so callers attach a callback to one axis only.
        /// </summary>
        private void AnimateHorizontally(double to, TranslateTransform transform, EasingMode easingMode, int duration,
            Action onCompleted = null)
        {
            var animation = new DoubleAnimation(to, TimeSpan.FromMilliseconds(duration))
            {
                EasingFunction = new ExponentialEase {EasingMode = easingMode}
            };
            if (onCompleted != null)
                animation.Completed += (s, e) => onCompleted();
            transform.BeginAnimation(TranslateTransform.XProperty, animation);
        }

        /// <summary>
        /// Y-axis twin of AnimateHorizontally; negative targets move the card up from its rest
        /// position.
        /// </summary>
        private void AnimateVertically(double to, TranslateTransform transform, EasingMode easingMode, int duration,
            Action onCompleted = null)
        {
            var animation = new DoubleAnimation(to, TimeSpan.FromMilliseconds(duration))
            {
                EasingFunction = new ExponentialEase {EasingMode = easingMode}
            };
            if (onCompleted != null)
                animation.Completed += (s, e) => onCompleted();
            transform.BeginAnimation(TranslateTransform.YProperty, animation);
        }

        /// <summary>
        /// Runs after the intro stack: index 5 is card1 and index 3 is card2, and both gather back
        /// onto card3 at (0,0). When card1's X move ends, ShowHandHistoryCard adds card4.
        /// </summary>
        public void OnFirstLightImportStarted()
        {
            var transform1 = GetCardTransform(5);
            var transform2 = GetCardTransform(3);

            AnimateHorizontally(0, transform1, EasingMode.EaseInOut, animDuration, ShowHandHistoryCard);
            AnimateHorizontally(0, transform2, EasingMode.EaseInOut, animDuration);

            AnimateVertically(0, transform1, EasingMode.EaseInOut, animDuration);
            AnimateVertically(0, transform2, EasingMode.EaseInOut, animDuration);
        }

        public void OnLightImportStarted()
        {
            // A fresh stage: clearing restarts indexing, so this builds the ground shadow at 0,
            // card4 at 1 and its shadow at 2.
            RootGrid.Children.Clear();

            var shadow = CreateShadow();
            shadow.AnimateOpacity(1, animDuration / 2, new ExponentialEase {EasingMode = EasingMode.EaseOut}, 
                FillBehavior.HoldEnd, null, animDuration/2);
            var transform4 = CreateCardTransform(4);
            AnimateVertically(0, transform4, EasingMode.EaseInOut, animDuration);
        }

        public void OnBuildStatsAfterLightImportStarted()
        {
            // Count tells which earlier stage ran: the first-light path leaves nine children
            // (ground shadow plus four cards with shadows) and the other light path leaves three,
            // so index 7 is card4 only in the first case.
            if (RootGrid.Children.Count >= 5)
            {
                var transform = GetCardTransform(7);

                // Card4 returns to (0,0); its Y completion then adds the stats card through
                // ShowStatsCard.
                AnimateVertically(0, transform, EasingMode.EaseInOut, animDuration, ShowStatsCard);
                AnimateHorizontally(0, transform, EasingMode.EaseInOut, animDuration);
                return;
            }

            OnBuildStatsAfterNonFirstLightImport();
        }

        public void OnBuildStatsStarted()
        {
            // Statistics without a light import: the grid is rebuilt with only the ground shadow
            // and card3 sliding in.
            RootGrid.Children.Clear();

            var shadow = CreateShadow();
            shadow.AnimateOpacity(1, animDuration / 2, new ExponentialEase { EasingMode = EasingMode.EaseOut },
                FillBehavior.HoldEnd, null, animDuration / 2);

            var transform = CreateCardTransform(3);
            AnimateVertically(0, transform, EasingMode.EaseInOut, animDuration);
        }

        /// <summary>
        /// Self-detaching handlers that run OnBuildStatsStarted once, on the next layout pass or on
        /// load.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            LayoutUpdated -= OnLayoutUpdated;
            OnBuildStatsStarted();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            OnBuildStatsStarted();
        }

        /// <summary>
        /// Continues the layout left by OnLightImportStarted: card3 is added at indexes 3 and 4,
        /// falls in and then fans to (-25,-80), while index 2, card4's shadow, fades in.
        /// </summary>
        public void OnBuildStatsAfterNonFirstLightImport()
        {
            var cardHhTransform = CreateCardTransform(3);

            AnimateVertically(0, cardHhTransform, EasingMode.EaseInOut, animDuration, () =>
            {
                AnimateVertically(-80, cardHhTransform, EasingMode.EaseInOut, animDuration / 2);
                AnimateHorizontally(-25, cardHhTransform, EasingMode.EaseInOut, animDuration / 2);
            });

            var handstatistics = GetCardContainer(2);
            handstatistics.AnimateOpacity(1, animDuration, new ExponentialEase {EasingMode = EasingMode.EaseOut},
                FillBehavior.HoldEnd, null, 0);
        }

        /// <summary>
        /// Adds the card and then its shadow image, both sharing one transform whose start Y is the
        /// negative Height of the enclosing Border, so they begin above and slide down to 0. Each
        /// call adds two children; the shadow stays hidden until a later step fades it in by index.
        /// </summary>
        private TranslateTransform CreateCardTransform(int card)
        {
            var transform = new TranslateTransform(0, -this.FindParent<Border>().Height);
            CreateCard(card).RenderTransform = transform;
            var shadow = CreateCardShadow(card);
            shadow.RenderTransform = transform;
            shadow.Opacity = 0;
            return transform;
        }

        /// <summary>
        /// When the index is past the end, a new transform attached to nothing is returned, so
        /// animating it moves no element instead of throwing.
        /// </summary>
        private TranslateTransform GetCardTransform(int index)
        {
            var defaultValue = new TranslateTransform();
            var transform = RootGrid.Children.Count <= index
                ? defaultValue
                : RootGrid.Children[index].Cast<Image>().RenderTransform.Cast<TranslateTransform>();
            return transform;
        }

        private Image CreateShadow()
        {
            var shadow = new Image
            {
                Source = new BitmapImage(new Uri(
                    CardsFolder + "shadow_transp.png",
                    UriKind.Absolute)),
                Margin = new Thickness(-60, 0, 0, 0),
                Name = "Shadow",
                Width = 689,
                Height = 286,
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Center,
                Opacity = 0
            };
            // After a Clear, this call is what puts the ground shadow at index 0.
            RootGrid.Children.Add(shadow);
            return shadow;
        }

        private Image GetCardContainer(int index)
        {
            // Unlike GetCardTransform, an index beyond the children throws
            // ArgumentOutOfRangeException.
            var container = RootGrid.Children[index].Cast<Image>();
            return container;
        }

        private Image CreateCardShadow(int card)
        {
            // Shadow images are named Card{n}_shadow while cards are card{n}; the name also serves
            // as the file name.
            return CreateCard(string.Format("Card{0}_shadow", card));
        }

        private Image CreateCard(int card)
        {
            return CreateCard("card" + card);
        }

        private Image CreateCard(string name)
        {
            var cardContainer = new Image
            {
                Width = 433,
                Height = 344,
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 50),
                Name = name
            };
            cardContainer.Source = new BitmapImage(new Uri(CardsFolder + name + ".png",
                UriKind.Absolute));
            // The Z-index equals the child's position, so each new image draws above all earlier
            // ones, and a card's shadow draws above its card.
            Panel.SetZIndex(cardContainer, RootGrid.Children.Count);
            RootGrid.Children.Add(cardContainer);
            return cardContainer;
        }

        private void ShowHandHistoryCard()
        {
            var cardHhTransform = CreateCardTransform(4);
            // Index 6 is card1's shadow from the intro; card4 itself lands at indexes 7 and 8,
            // which OnBuildStatsAfterLightImportStarted expects.
            GetCardContainer(6).AnimateOpacity(1, animDuration, new ExponentialEase {EasingMode = EasingMode.EaseOut},
                FillBehavior.HoldEnd, null, 0);
            AnimateVertically(0, cardHhTransform, EasingMode.EaseOut, animDuration, () =>
            {
                AnimateHorizontally(-25, cardHhTransform, EasingMode.EaseInOut, animDuration / 2);
                AnimateVertically(-80, cardHhTransform, EasingMode.EaseInOut, animDuration / 2);
            });
        }

        /// <summary>
        /// Adds card3 again at indexes 9 and 10 and fades in index 8, card4's shadow, leaving card3
        /// fanned to (-25,-80) above the stack.
        /// </summary>
        private void ShowStatsCard()
        {
            var transform = CreateCardTransform(3);
            AnimateVertically(0, transform, EasingMode.EaseOut, animDuration, () =>
            {
                AnimateHorizontally(-25, transform, EasingMode.EaseInOut, animDuration / 2);
                AnimateVertically(-80, transform, EasingMode.EaseInOut, animDuration / 2);
            });
            GetCardContainer(8).AnimateOpacity(1, animDuration, new ExponentialEase {EasingMode = EasingMode.EaseOut},
                FillBehavior.HoldEnd, null, 0);
        }
    }
}
