/*
 * Renders a string of two-character card codes as a horizontal row of small card views, and
 * attaches that row as a tooltip through an attached property. The static Convert reads two
 * characters per card, while spaces widen the gap before the next card. The tooltip callback
 * reuses it below a caption.
 */
using Common;
using ZenreVex.Poker;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public class CardsStringToViewConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(((string)value).Trim());
        }

        public static StackPanel Convert(string cardsString)
        {
            cardsString = cardsString.Trim();
            var root = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };

            // Extra left margin gathered from spaces; it is reset after each card, so a gap
            // applies only to the card that follows it.
            int nOffset = 0;

            for (int nCur = 0; nCur < cardsString.Length; nCur++)
            {
                char sCard = cardsString[nCur];
                if (sCard == ' ')
                {
                    // Each space adds 8 pixels, so two spaces in a row give 16.
                    nOffset += 8;
                    continue;
                }

                // Consumes the second character of the card code, leaving nCur on that character.
                nCur++;
                string sCardR = sCard + cardsString[nCur].ToString();

                // For the first card nCur is 1, so it gets no spacing, and later cards get 2
                // pixels. With one space between two cards, the second card starts at index 3, so
                // nCur is 4 and its margin is 2 + 8 = 10.
                var view = new CardView(new Card(sCardR)) { CardWidth = 20 }
                    .WithMargin((nCur > 2 ? 2 : 0) + nOffset, 0, 0, 0);
                nOffset = 0;

                root.Children.Add(view);
            }

            return root;
        }
    }

    public class CardsToolTip
    {
        /// <summary>
        /// Each time Cards changes, the tooltip is rebuilt as a caption from
        /// Properties.Common.Example above the card row.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CardsProperty = System.Windows.DependencyProperty.RegisterAttached(
            "Cards", typeof(string),
            typeof(CardsToolTip), new System.Windows.PropertyMetadata(null, (d, e) =>
            {
                var control = (System.Windows.FrameworkElement)d;
                control.ToolTip = new StackPanel().WithChildren(new TextBlock
                {
                    Text = Properties.Common.Example,
                    Foreground = System.Windows.Media.Brushes.White,
                    FontSize = 12
                },
                    CardsStringToViewConverter.Convert(GetCards(control)).WithMargin(0, 8, 0, 0)).WithMargin(4, 4, 4, 4);
            }));

        public static string GetCards(System.Windows.DependencyObject obj)
        {
            return (string)obj.GetValue(CardsProperty);
        }

        public static void SetCards(System.Windows.DependencyObject obj, string value)
        {
            obj.SetValue(CardsProperty, value);
        }
    }
}
