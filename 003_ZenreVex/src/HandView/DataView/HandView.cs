/*
 * Builds a WPF grid that summarizes one poker hand on a single line. The line shows the focused
 * player's hole cards, an optional filter-group label and the blinds, then the preflop actions,
 * then the board cards, pot and actions for each street the hand reached. A bottom grid holds a
 * hands panel, the blinds or date, and a marked-hand label. UpdateView reads Hand, PlayrInFocus
 * and FilterGroupAbbr, so these must be set before it runs, and each Create helper builds one
 * element styled from Config. Marking state lives in _isFavoriteHand: the context-menu commands
 * from BuildMenu update the shared marked-hands provider and then call OnIsMarkedChanged, which
 * adds or removes the label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView.Controls;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Properties;
using ZenreVex.Replayer;
using NicknameRoom = ZenreVex.Poker.NicknameRoom;

namespace ZenreVex.DataView
{
    public partial class HandView : Grid
    {
        /// <summary>
        /// Its Hand's SomebodyDidVip flag decides in UpdateView whether preflop actions or the
        /// everyone-folded note is shown.
        /// </summary>
        private readonly HandViewProps _props;

        /// <summary>
        /// Static, so every HandView passes the same cache to the font options of its action runs.
        /// </summary>
        public static BrushCache PositionsBrushCache = new BrushCache();
        /// <summary>
        /// Parsed once and shared by all instances; ShowSeparator uses it.
        /// </summary>
        public static Brush SeparatorBrush = "#26ffffff".ToBrush();

        private Hand _hand;
        /// <summary>
        /// Nickname treated as the hero. It selects the hole cards shown, underlines and enlarges
        /// that player's actions, and limits the effective-stack display to that player.
        /// </summary>
        private string _playerInFocus;
        /// <summary>
        /// When null, UpdateView adds no group text. CreateGroupTextBlock assumes it is non-null.
        /// </summary>
        private string _filterGroupAbbr;

        private readonly ConfigHandView _configHandView;
        private readonly bool _showDatePlayed;
        private readonly HandViewOptions _options;
        private readonly HandViewContext _context;
        /// <summary>
        /// Tracks whether the marked label is shown. UpdateView adds the label when this is already
        /// true, and OnIsMarkedChanged compares against it so that repeated calls do nothing.
        /// </summary>
        private bool _isFavoriteHand;
        /// <summary>
        /// Resolved once, when the class is first used, and shared by all views and menu commands.
        /// </summary>
        private static readonly IMarkedHandsProvider _markedHandsProvider = Workflow.Get<IMarkedHandsProvider>();

        #region public

        #region public Controls

        public Hand Hand
        {
            get => _hand;
            set => _hand = value;
        }

        public string PlayrInFocus
        {
            get => _playerInFocus;
            set => _playerInFocus = value;
        }

        public string FilterGroupAbbr
        {
            get => _filterGroupAbbr;
            set => _filterGroupAbbr = value;
        }

        #endregion

        #endregion

        #region private

        #region private Controls

        private readonly StackPanel _spHands = new StackPanel();
        private ContentControl _quickNoteContainer;
        /// <summary>
        /// Stays null until MarkedHandLabel is first read; OnIsMarkedChanged relies on that null to
        /// skip removing a label that was never created.
        /// </summary>
        public FrameworkElement _markedHandLabel;
        /// <summary>
        /// Created in UpdateView. OnIsMarkedChanged and AddMarkedHong write into it, so both need
        /// UpdateView to have run first.
        /// </summary>
        private Grid _bottomTextBlocksContainer;

        #endregion

        #region private Prop

        /// <summary>
        /// Uses the per-view config when one was supplied, otherwise the global instance.
        /// </summary>
        private ConfigHandView Config => _configHandView ?? ConfigHandView.I;
        #endregion

        #endregion

        /// <summary>
        /// Created lazily and then reused, so the label removed in OnIsMarkedChanged is the same
        /// element that AddMarkedHong added.
        /// </summary>
        public FrameworkElement MarkedHandLabel => _markedHandLabel ?? (_markedHandLabel = new MarkedHandLabelView());

        /// <summary>
        /// Starts a drag carrying the hand and marks the event handled. Exceptions are logged
        /// instead of escaping the event handler.
        /// </summary>
        private void OnPreviewDragInitiated(object sender, RoutedEventArgs e)
        {
            try
            {
                DragDrop.DoDragDrop(this, new DragInfo().AddData(Hand), DragDropEffects.All);
                e.Handled = true;
            }
            catch (Exception err)
            {
                LogSessions.Main.LogExceptionUnique("in HandView.OnPreviewDragInitiated", err);
            }
        }

        #region Methods

        /// <summary>
        /// Builds the main line and the bottom row from Hand and Config.
        /// </summary>
        public void UpdateView()
        {
            Background = Config.BackgroundColor.ToBrush();

            // Null when no player is in focus or that nickname is not in the hand; in that case no
            // hole cards are shown.
            var cards = GetHeroCards();

            var sp1 = this
                .AddChild(new StackPanel {Orientation = Orientation.Horizontal}, 1)
                .WithMargin(0, 8, 8, 8);

            // Sits first on the left and stays collapsed until ShowQuickNoteMenu fills it and
            // makes it visible.
            sp1.AddChild(_quickNoteContainer = new ContentControl
                {
                    Visibility = Visibility.Collapsed
                })
                .WithMargin(4, 0, 0, 0);

            // The group text left of the cards uses the wrapping form, which puts each
            // space-separated word on its own line.
            if (Config.IsGroupToTheLeftOfCards && FilterGroupAbbr != null)
                sp1.Children.Add(CreateGroupTextBlock(true).WithMargin(4, 0, 0, 0).AlignLeftCenter());

            if (Config.ShowBlindsLevelBeforeCards)
                sp1.Children.Add(CreateBlindsView()
                    .WithMargin(8, 0, 0, 0).AlignLeftCenter());

            // The group text placed above or under the cards lives inside this check, so it
            // disappears too when there are no hero cards.
            if (cards != null)
            {
                // "Above" wins when both flags are set; with neither flag, only the cards are
                // added and the group text is skipped.
                if (FilterGroupAbbr != null && (Config.IsGroupAboveBoardCards || Config.IsGroupUnderBoardCards))
                {
                    if (Config.IsGroupAboveBoardCards)
                        sp1.Children.Add(new StackPanel()
                            .WithChildren(
                                CreateGroupTextBlock().AlignLeftCenter(),
                                CreateCardsView(cards).WithMargin(0, 8, 0, 0))
                                .WithMargin(8, 0, 0, 0).
                                AlignLeftCenter());
                    else if (Config.IsGroupUnderBoardCards)
                        sp1.Children.Add(
                            new StackPanel()
                                .WithChildren(
                                    CreateCardsView(cards).AlignToLeft(),
                                    CreateGroupTextBlock(false).WithMargin(0, 8, 0, 0).AlignToLeft())
                                .AlignLeftCenter());
                }
                else
                {
                    sp1.Children.Add(CreateCardsView(cards).WithMargin(8, 0, 0, 0));
                }
            }

            // When no one voluntarily entered the pot, the preflop actions are replaced by a
            // dimmed fixed note.
            if (_props.Hand.SomebodyDidVip)
            {
                CreateActionsOnStreet(Streets.Preflop, sp1);
            }
            else
            {
                sp1.AddTextBlock("Everyone folded preflop")
                    .WithForeground(Config.InfoColor)
                    .WithMargin(16, 0, 0, 0)
                    .WithOpacity(0.8);
            }

            // Streets compare by order: LastStreet equal to Turn adds flop and turn sections but
            // no river section.
            if (Hand.LastStreet >= Streets.Flop)
                CreateStreet(Streets.Flop, sp1);

            if (Hand.LastStreet >= Streets.Turn)
                CreateStreet(Streets.Turn, sp1);

            if (Hand.LastStreet >= Streets.River)
                CreateStreet(Streets.River, sp1);

            // Two auto-width columns: column 0 holds the hands panel and column 1 holds the blinds
            // and date.
            _bottomTextBlocksContainer = this
                .AddChild(new Grid().AddColumns(2, GridLength.Auto, 0), 2)
                .WithMargin(2, 0, 8, 0);

            _bottomTextBlocksContainer.Children.Add(_spHands.WithMargin(0, 0, 0, 0));

            // If the blinds were already drawn before the cards, column 1 gets only the date, and
            // it gets it regardless of _showDatePlayed. Otherwise column 1 gets the blinds, with
            // the date under them only when _showDatePlayed is set.
            if (Config.ShowBlindsLevelBeforeCards)
                _bottomTextBlocksContainer.AddChild(
                    CreateDateTextBlock().AlignRightCenter(), 1);
            else
                _bottomTextBlocksContainer.AddChild(
                    new StackPanel().AlignRightCenter().WithChildren(
                        CreateBlindsView().AlignLeftTop(),
                        _showDatePlayed
                            ? CreateDateTextBlock().AlignLeftBottom()
                            : null), 1
                );

            // Restores the label for a hand that was already marked when the view was built.
            if (_isFavoriteHand)
                AddMarkedHong();
        }

        /// <summary>
        /// Adds one street's board cards and starting pot, arranged by the pot-position flags with
        /// "above" checked first, then appends that street's actions to the same panel.
        /// </summary>
        public void CreateStreet(Streets street, StackPanel rootPanel)
        {
            if (Config.IsPotAboveBoardCards)
            {
                rootPanel.Children.Add(new StackPanel().WithChildren(CreatePotTextBlock(street).AlignToCenter(), CreateCardsView(Hand.GetCardsOnStreet(street)).WithMargin(15, 0, 0, 0).AlignLeftCenter()));
            }
            else if (Config.IsPotUnderBoardCards)
            {
                rootPanel.Children.Add(
                    new StackPanel().WithChildren(
                            CreateCardsView(Hand.GetCardsOnStreet(street)),
                            CreatePotTextBlock(street).AlignToCenter()
                        )
                        .WithMargin(15, 0, 0, 0)
                        .AlignLeftCenter());
            }
            else
            {
                // With neither flag set, the cards and the pot sit side by side.
                rootPanel.Children.Add(CreateCardsView(Hand.GetCardsOnStreet(street)).WithMargin(15, 0, 0, 0).AlignLeftCenter());
                rootPanel.Children.Add(CreatePotTextBlock(street).WithMargin(4, 0, 0, 0).AlignLeftCenter());
            }

            CreateActionsOnStreet(street, rootPanel);
        }

        /// <summary>
        /// Returns the focused player's cards, or null when there is no focus or the player is not
        /// found.
        /// </summary>
        public List<Card> GetHeroCards()
        {
            if (PlayrInFocus != null)
            {
                var heroPlayer = Hand.GetPlayer(PlayrInFocus);
                if (heroPlayer != null)
                    return heroPlayer.ListCards;
            }

            return null;
        }

        /// <summary>
        /// The text is the action-type abbreviation with the amount appended and no separator. The
        /// amount is omitted when ToNotShowAmount is set or AmountEff is not positive, and that
        /// check uses AmountEff even in BB mode. The hero's runs get the hero font size and an
        /// underline, and bold when IsHerosActionBold is set.
        /// </summary>
        public TextBlock CreateActionTextBlock(ActionInHand action, bool showEffStacksize)
        {
            var textBlock = new TextBlock
            {
                ToolTip = action.Nickname
            };

            textBlock.Inlines.Add(new Run
            {
                Text = action.Type.ToShortAbr() +
                       (Config.ToNotShowAmount || action.AmountEff <= 0
                           ? null
                           : GetActionAmount(action).ToString(CultureInfo.InvariantCulture))
            }.WithFontOptions(
                new FontOptions
                {
                    FontSize = action.Nickname == PlayrInFocus
                        ? Config.HerosActionFontSize
                        : Config.ActionFontSize,
                    Foreground = GetActionForeground(action),
                    IsBold = Config.IsHerosActionBold && action.Nickname == PlayrInFocus,
                    IsUnderlined = action.Nickname == PlayrInFocus
                }, PositionsBrushCache));

            // The effective stack is formatted with InstalledUICulture, so its decimal separator
            // follows the machine's UI culture, while the amount above uses the invariant culture.
            if (showEffStacksize)
            {
                textBlock.Inlines.Add(
                    new Run
                    {
                        Text = "(" + GetEffStacksize(action).ToString(CultureInfo.InstalledUICulture) + ")",
                        BaselineAlignment = BaselineAlignment.Center
                    }.WithFontOptions(
                        new FontOptions
                        {
                            FontSize = Config.StacksizeFontSize,
                            Foreground = Config.PotColor
                        })
                );
            }

            return textBlock;
        }

        /// <summary>
        /// Ignores calls that do not change the state. Removal runs only when the label was ever
        /// created, and both branches need the bottom grid from UpdateView.
        /// </summary>
        public void OnIsMarkedChanged(bool isMarked)
        {
            if (isMarked == _isFavoriteHand)
                return;

            _isFavoriteHand = isMarked;

            if (isMarked)
                AddMarkedHong();
            else if (_markedHandLabel != null)
                _bottomTextBlocksContainer.Children.Remove(_markedHandLabel);
        }

        /// <summary>
        /// Puts the shared label in the bottom grid, aligned top-right.
        /// </summary>
        private void AddMarkedHong()
        {
            _bottomTextBlocksContainer.AddChild(MarkedHandLabel.AlignRightTop(), 0, 0, 2, 2, 1);
        }

        /// <summary>
        /// Values under 5 keep two decimals and larger ones are rounded to a whole number, with
        /// Math.Round's default round-half-to-even. For example, 3.456 becomes 3.46, 12.6 becomes
        /// 13 and 12.5 becomes 12.
        /// </summary>
        public double GetActionAmount(ActionInHand action)
        {
            return Config.AmountInBB
                ? action.AmountEffInBB < 5
                    ? Math.Round(action.AmountEffInBB, 2)
                    : Math.Round(action.AmountEffInBB)
                : action.AmountEff < 5
                    ? Math.Round(action.AmountEff, 2)
                    : Math.Round(action.AmountEff);
        }

        /// <summary>
        /// Uses the same under-5 threshold as GetActionAmount, through the Rounded helper, in BB or
        /// chips depending on AmountInBB.
        /// </summary>
        public double GetEffStacksize(ActionInHand action)
        {
            return Config.AmountInBB
                ? action.EffStacksizeInBB < 5
                    ? action.EffStacksizeInBB.Rounded(2)
                    : action.EffStacksizeInBB.Rounded(0)
                : action.EffStacksize < 5
                    ? action.EffStacksize.Rounded(2)
                    : action.EffStacksize.Rounded(0);
        }

        /// <summary>
        /// Colours an action by the seat position of its player; the action's nickname must resolve
        /// to a player in Hand.
        /// </summary>
        public string GetActionForeground(ActionInHand action)
        {
            return Config.GetActionForeground(Hand.GetPlayer(action.Nickname).Position);
        }

        /// <summary>
        /// Renders each card as a CardView with the configured left gap; cards must be non-null.
        /// </summary>
        public FrameworkElement CreateCardsView(List<Card> cards)
        {
            return new StackPanel {Orientation = Orientation.Horizontal}
                .WithChildren(cards
                    .Select(a => new CardView(a).WithMargin(Config.CardLeftMargin, 0, 0, 0))
                    .ToArray()
                );
        }

        /// <summary>
        /// Rounds the starting pot to a whole number: 7.6 becomes 8 and shows as "8", or as "(8)"
        /// when IsPotInScopes is set. A pot of 0.4 rounds to 0, counts as almost zero and leaves
        /// the text empty.
        /// </summary>
        public TextBlock CreatePotTextBlock(Streets street)
        {
            var potInBb = Config.AmountInBB
                    ? Math.Round(Hand.GetStreetData(street).InitialPotInBB)
                    : Math.Round(Hand.GetStreetData(street).InitialPot);

            return new TextBlock
                {
                    Text = potInBb.IsAlmostZero() ? null
                        : Config.IsPotInScopes ? "(" + potInBb + ")" : potInBb.ToString(CultureInfo.InvariantCulture)
                }
                .WithFontOptions(
                    new FontOptions
                    {
                        FontSize = Config.PotFontSize,
                        Foreground = Config.PotColor
                    });
        }

        /// <summary>
        /// The wrapping form splits on spaces and joins the parts through AggregateToStr with line
        /// breaks. The caller must ensure FilterGroupAbbr is non-null.
        /// </summary>
        public TextBlock CreateGroupTextBlock(bool isWrapping = false)
        {
            var textBlock = new TextBlock
            {
                Text = isWrapping ? FilterGroupAbbr.Split(' ').AggregateToStr("\n") : FilterGroupAbbr,
                TextWrapping = isWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap
            };

            return textBlock.WithFontOptions(
                new FontOptions
                {
                    FontSize = Config.GroupFontSize,
                    Foreground = Config.GroupColor
                });
        }

        /// <summary>
        /// Lays out one street's actions in one of three styles and returns the panel it added.
        /// Chat actions are filtered out only on preflop. The effective stack appears at most once
        /// per street, on the first hero action that passes ShowEffStacksize, and showEffSSAlready
        /// enforces that.
        /// </summary>
        public FrameworkElement CreateActionsOnStreet(Streets street, StackPanel parentPanel)
        {
            var streetData = Hand.GetStreetData(street);
            var actions = street == Streets.Preflop ? streetData.Actions.Where(x => x.Type != ActionTypes.Chat).ToList() : streetData.Actions;

            var showEffSSAlready = false;

            // All actions go in one horizontal row: the first has a 15-pixel left margin and the
            // rest have 4.
            if (Config.IsAllActionInOneRow)
            {
                var allActionSP = new StackPanel
                {
                    Orientation = Orientation.Horizontal
                }
                    .AlignLeftCenter();

                parentPanel.Children.Add(allActionSP);

                for (var i = 0; i < actions.Count; ++i)
                {
                    var action = actions[i];
                    var showEffSS = Config.ShowEffStacksize && action.Nickname == PlayrInFocus && !showEffSSAlready &&
                                    ShowEffStacksize(action, i, actions, street);

                    if (showEffSS)
                        showEffSSAlready = true;

                    allActionSP.Children.Add(
                        CreateActionTextBlock(action, showEffSS)
                            .WithMargin(i == 0 ? 15 : 4, 0, 0, 0)
                    );
                }

                return allActionSP;
            }

            // Each action goes on its own line in a vertical panel.
            if (Config.IsEveryActionInOneRow)
            {
                var actionPanel = new StackPanel().WithMargin(15, 0, 0, 0).AlignLeftCenter();

                parentPanel.Children.Add(actionPanel);

                for (var i = 0; i < actions.Count; ++i)
                {
                    var action = actions[i];

                    var showEffSS = Config.ShowEffStacksize && action.Nickname == PlayrInFocus && !showEffSSAlready &&
                                    ShowEffStacksize(action, i, actions, street);

                    if (showEffSS)
                        showEffSSAlready = true;

                    actionPanel.Children.Add(CreateActionTextBlock(action, showEffSS));
                }

                return actionPanel;
            }
            else
            {
                // Default layout: one horizontal row per orbit, starting a new row when a nickname
                // repeats within the current row.
                var playersAction = new List<string>();
                
                var actionPanel = new StackPanel().WithMargin(15, 0, 0, 0).AlignLeftCenter();

                parentPanel.Children.Add(actionPanel);

                var horizontalPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal
                };

                actionPanel.Children.Add(horizontalPanel);

                for (var i = 0; i < actions.Count; ++i)
                {
                    var action = actions[i];

                    // For actions by A, B, C, A, B, the rows are "A B C" and "A B", because the
                    // second A clears the list and opens a new row.
                    if (playersAction.Contains(action.Nickname))
                    {
                        playersAction.Clear();
                        
                        horizontalPanel = new StackPanel
                        {
                            Orientation = Orientation.Horizontal
                        };

                        actionPanel.Children.Add(horizontalPanel);
                    }

                    playersAction.Add(action.Nickname);

                    var showEffSS = Config.ShowEffStacksize && action.Nickname == PlayrInFocus &&
                                    !showEffSSAlready
                                    && ShowEffStacksize(actions[i], i, actions, street);
                    if (showEffSS)
                        showEffSSAlready = true;

                    // The first action in each row gets no left margin, so the rows line up.
                    horizontalPanel.Children.Add(
                        CreateActionTextBlock(action, showEffSS)
                            .WithMargin(horizontalPanel.Children.Count == 0 ? 0 : 4, 0, 0, 0)
                            .AlignLeftCenter());
                }

                return actionPanel;
            }
        }

        /// <summary>
        /// Formats the hand's play date through GetDaysString, in the info font and colour.
        /// </summary>
        public TextBlock CreateDateTextBlock()
        {
            return new TextBlock
                {Text = _hand.DatePlayed.GetDaysString()}.WithFontOptions(
                new FontOptions
                {
                    FontSize = Config.InfoFontSize,
                    Foreground = Config.InfoColor
                });
        }

        /// <summary>
        /// Tournament hands show the big blind as-is when it is at most 1, otherwise as the
        /// truncated integer formatted by BigNumberHelper. Cash hands prefix a game type, checked
        /// in the order limit, Omaha, pot-limit, so pot-limit Omaha shows "om". They then add
        /// BBAmount times 100, truncated (0.25 gives 25), and "C" for capped games.
        /// </summary>
        public FrameworkElement CreateBlindsView()
        {
            string blindsStr = null;


            if (Hand.IsTourney)
            {
                // The ante is appended only when ShowAnte is set and the ante is positive. Antes
                // under 10 keep two decimals and larger ones are rounded, so 12.7 gives 13.
                blindsStr = (Hand.BBAmount <= 1 ? Hand.BBAmount.ToString(CultureInfo.InvariantCulture) : BigNumberHelper.GetFormatted((int) Hand.BBAmount)) +
                                  (Config.ShowAnte && Hand.Ante > 0
                                      ? " " + (Hand.Ante < 10 ? Math.Round(Hand.Ante, 2) : Math.Round(Hand.Ante))
                                      : null);
            }
            else
            {
                blindsStr = (Hand.IsLimit ? "lim" : Hand.IsOmaha ? "om" : Hand.IsPotLimit ? "pl" : "nl") +
                            BigNumberHelper.GetFormatted((int) (Hand.BBAmount * 100)) +
                            (Hand.IsCap ? "C" : null) +
                            (Config.ShowAnte && Hand.Ante > 0
                                ? " " + (Hand.Ante < 10 ? Math.Round(Hand.Ante, 2) : Math.Round(Hand.Ante))
                                : null);
            }

            return new TextBlock
            {
                Text = blindsStr,
                TextWrapping = TextWrapping.Wrap
            }.WithFontOptions(
                new FontOptions
                {
                    FontSize = Config.InfoFontSize,
                    Foreground = Config.InfoColor
                });
        }

        /// <summary>
        /// Draws a 1-pixel line along the top of the view using the shared brush.
        /// </summary>
        public void ShowSeparator()
        {
            this.AddChild(new Separator
            {
                Background = SeparatorBrush,
                VerticalAlignment = VerticalAlignment.Top,
                Height = 1
            }, 0, 0, 0, 20, 20);
        }

        /// <summary>
        /// Does nothing for a null or empty group list. Otherwise it puts a menu with the header
        /// "N" into the quick-note container and shows it. This needs UpdateView to have created
        /// the container, and the style resource must exist, because FindResource throws when it is
        /// missing.
        /// </summary>
        public void ShowQuickNoteMenu(IEnumerable<NoteGroup> noteGroups, NicknameRoom player)
        {
            if (noteGroups == null || !noteGroups.Any())
                return;

            var noteMenu = new QuickNoteMenu(noteGroups, player, Hand)
            {
                RootHeader = new TextBlock
                {
                    FontSize = 12,
                    Foreground = Brushes.White,
                    Text = "N"
                },
                Style = (Style) Application.Current.FindResource("QuickNoteMenuStyle")
            }.AlignToCenter();

            _quickNoteContainer.Content = noteMenu;
            _quickNoteContainer.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces the context menu with three items in this order: mark, unmark, then hand
        /// history.
        /// </summary>
        private void BuildMenu(Hand hand)
        {
            ContextMenu = new ContextMenu();

            var copyItem = new MenuItem
            {
                Header = Properties.Poker.HandHistory,
                Command = new RelayCommand(() =>
                {
                    // The check tests HH while the body uses HHString. The history is shown before
                    // the clipboard copy, so a missing service throws, is logged, and leaves the
                    // clipboard untouched.
                    if (hand.HH != null)
                    {
                        try
                        {
                            Workflow.GetOrThrow<IShowHandHistoryService>().ShowHandHistory(hand.HHString, false);
                            Clipboard.SetText(hand.HHString);
                        }
                        catch (Exception err)
                        {
                            LogSessions.Main.LogExceptionUnique("in BuildMenu.CopyHh", err);
                        }
                    }
                })
            };
            // Enabled only while the provider reports the hand as unmarked; the unmark item uses
            // the opposite test, so only one of the two is enabled at a time.
            var markItem = new MenuItem
            {
                Header = Properties.MainWindow.MarkHand,
                Command = new RelayCommand(() =>
                {
                    // The provider is updated before the view, so the can-execute checks already
                    // see the new state.
                    _markedHandsProvider.Mark(hand);
                    OnIsMarkedChanged(true);
                }, () => !_markedHandsProvider.IsHandMarked(hand))
            };
            CollapseOnDisabled.SetEnable(markItem, true);

            var unmarkItem = new MenuItem
            {
                Header = Properties.MainWindow.UnmarkHand,
                Command = new RelayCommand(() =>
                {
                    _markedHandsProvider.Unmark(hand);
                    OnIsMarkedChanged(false);
                }, () => _markedHandsProvider.IsHandMarked(hand))
            };
            CollapseOnDisabled.SetEnable(unmarkItem, true);

            ContextMenu.Items.Add(markItem);
            ContextMenu.Items.Add(unmarkItem);
            ContextMenu.Items.Add(copyItem);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true for any input, so the hero's first action on a street is the one that shows
        /// the effective stack.
        /// </summary>
        private bool ShowEffStacksize(ActionInHand action, int actionIndex, List<ActionInHand> actionsOnStreet,
            Streets street) => true;

        #endregion
    }
}
