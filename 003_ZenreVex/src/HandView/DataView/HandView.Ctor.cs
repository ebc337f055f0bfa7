using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView.Controls;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Replayer;

namespace ZenreVex.DataView
{
    public partial class HandView
    {
        /// <summary>
        /// A hand in one line: the player's cards and actions (column 1), the hands' info (column 2); it can be
        /// dragged, marked and its history copied from the context menu, and opens in the replayer on a click.
        /// </summary>
        public HandView(HandViewProps props)
        {
            _props = props;
            _options = props.Options ?? new HandViewOptions();
            _showDatePlayed = _options.DisplayDatePlayed;
            _context = props.Context ?? new HandViewContext();
            _configHandView = _context.Config;

            _hand = props.Hand;
            _playerInFocus = props.PlayerInFocus ?? (_context.IFocusedPlayerProvider != null ? _context.IFocusedPlayerProvider.GetFocusedPlayer(props.Hand).Nickname : null);
            _filterGroupAbbr = props.Group?.Abbreviation;
            _isFavoriteHand = _markedHandsProvider != null && _markedHandsProvider.IsHandMarked(props.Hand);

            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            UpdateView();

            if (_markedHandsProvider != null)
                BuildMenu(props.Hand);

            StartDragEvent.SetEnabled(this, true);
            StartDragEvent.AddPreviewDragInitiatedHandler(this, OnPreviewDragInitiated);

            if (_options.AssignReplayer)
                MouseLeftButtonUp += OnMouseLeftButtonUpOpenReplayer;

            if (_context.NoteGroups != null && _playerInFocus != null)
                ShowQuickNoteMenu(_context.NoteGroups, _playerInFocus.ToNicknameRoom(props.Hand.Room));
        }

        public HandView(Hand hand, string heroName)
            : this(HandViewProps.Create(hand).Player(heroName).Build())
        {
        }

        private void OnMouseLeftButtonUpOpenReplayer(object sender, MouseButtonEventArgs e)
        {
            if (e.Handled || e.ClickCount > 1)
                return;

            ReplayerService.ShowReplayer(ReplayerViewProps.Create(_props)
                .Change(x => x.Context = new ReplayerViewContext(_context.ReplayerHandListProvider, _props)).Build());
            e.Handled = true;
        }
    }
}
