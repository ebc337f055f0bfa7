/*
 * Holds the editing state for a hand strength expression as a list of top-level cards, each a tree
 * of cells, operators and nested cards. UpdateEmptyCard keeps one empty card at the end of that
 * list to type into. SetModel wraps the incoming card and GetModel returns the first non-empty
 * one, so the expression is read back from a single top-level card. Grouping, ungrouping,
 * inserting and removing cards push inverse operations onto the shared undo/redo manager, and
 * GroupSelection and Ungroup wrap theirs in one transaction. The On… handlers recompute derived
 * flags: which cards are root and first, the deepest tree level, and whether the panel is still at
 * its default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class HandStrengthExpressionPanelViewModel : ViewModelBase<HandStrengthCard>, ISelectionScope
    {
        /// <summary>
        /// Passed to every card and operator view model created here, so their edits land on the
        /// same undo stack as the panel's.
        /// </summary>
        [UndoRedoTestIgnore] private readonly UndoRedoManager _undoRedoManager;
        private ObservableCollection<HandStrengthCardViewModel> _cards;
        private HandStrengthCardViewModel _selectedCard;
        private bool _isDefault;
        private int _maxCardsTreeLevel;

        /// <summary>
        /// Cards must already exist when this runs. The model is appended directly rather than
        /// through AddCard, so loading it pushes no undo operation.
        /// </summary>
        public override void SetModel(HandStrengthCard model)
        {
            // A card with no items gets one blank cell, so the selection step below always has a
            // cell to select.
            if (!model.Items.Any())
            {
                model.Items.Add(new HandStrengthCardCell());
            }
            Cards.Add(new HandStrengthCardViewModel(model, _undoRedoManager, this));

            // If the loaded card is not empty, this appends the trailing empty card, leaving Cards
            // as [loaded, empty].
            UpdateEmptyCard();
            Cards.First().GetAllCells().First().IsSelected = true;
            SelectedCard = Cards.First();

            UpdateIsDefault();
            UpdateMaxTreeLevel();
        }

        /// <summary>
        /// The passed-in model is not used. The result is null when every top-level card is empty.
        /// </summary>
        public override HandStrengthCard GetModel(HandStrengthCard model)
        {
            return Cards.FirstOrDefault(x => !x.IsEmpty)?.GetModel();
        }

        /// <summary>
        /// Top level cards
        /// </summary>
        public ObservableCollection<HandStrengthCardViewModel> Cards
        {
            get => _cards;
            set
            {
                _cards = value;
                RaisePropertyChanged(nameof(Cards));
            }
        }

        [UndoRedoTestIgnore]
        public HandStrengthCardViewModel SelectedCard
        {
            get => _selectedCard;
            set
            {
                _selectedCard = value;
                RaisePropertyChanged(nameof(SelectedCard));
            }
        }

        /// <summary>
        /// True when every top-level card is empty, which includes the state with only the trailing
        /// placeholder.
        /// </summary>
        public bool IsDefault
        {
            get => _isDefault;
            set
            {
                _isDefault = value;
                RaisePropertyChanged(nameof(IsDefault));
            }
        }

        /// <summary>
        /// The highest TreeLevel found among all cards, where top-level cards count as level 1.
        /// </summary>
        public int MaxCardsTreeLevel
        {
            get => _maxCardsTreeLevel;
            set
            {
                _maxCardsTreeLevel = value;
                RaisePropertyChanged(nameof(MaxCardsTreeLevel));
            }
        }

        /// <summary>
        /// Create commands
        /// </summary>
        private void UpdateCommands()
        {
            AndCommand = new RelayCommand(() => GroupSelection(HandStrengthOperators.And), CanGroupSelection);
            OrCommand = new RelayCommand(() => GroupSelection(HandStrengthOperators.Or), CanGroupSelection);
            NotCommand = new RelayCommand(AddNot, CanExecuteNot);
            UngroupCommand = new RelayCommand(() => Ungroup(Cards.Where(x => x.IsSelected).ToList()), CanExecuteUngroup);
            // More than one card is required, and the empty card is excluded, so the trailing
            // placeholder can never be removed through this command.
            RemoveCardCommand = new RelayCommand<HandStrengthCardViewModel>(RemoveCard,
                x => Cards.Count > 1 && !x.IsEmpty);
        }

        public ICommand AndCommand { get; set; }

        public ICommand OrCommand { get; set; }

        public ICommand NotCommand { get; set; }

        public ICommand UngroupCommand { get; set; }

        public RelayCommand<HandStrengthCardViewModel> RemoveCardCommand { get; set; }

        /// <summary>
        /// Group selection by given operator
        /// </summary>
        public void GroupSelection(HandStrengthOperators @operator)
        {
            // Only top-level cards are gathered, in their current order, and empty selected cards
            // are dropped here.
            List<HandStrengthCardViewModel> selectedCards = Cards.Where(x => x.IsSelected && !x.IsEmpty).ToList();
            if (!selectedCards.Any())
            {
                return;
            }

            // Every insert and remove below pushes its own undo step, and the transaction bundles
            // them into one undoable action.
            using (new UndoTransaction(_undoRedoManager, "GroupsSelection"))
            {
                HandStrengthCardViewModel newCard = new HandStrengthCardViewModel(new HandStrengthCard(), _undoRedoManager, this);

                foreach (HandStrengthCardViewModel card in selectedCards)
                {
                    // A single-cell card is flattened and its items move in directly. Any larger
                    // card is nested whole as a child.
                    if (card.ContainsSingleCell)
                    {
                        card.Items.ForEach(x => newCard.AddItem(x));
                    }
                    else
                    {
                        newCard.AddItem(card);
                    }

                    // An operator goes between consecutive cards only. For A, B, C with And, the
                    // new card holds A, And, B, And, C.
                    if (card != selectedCards.Last())
                    {
                        HandStrengthCardOperatorViewModel operatorViewModel = new HandStrengthCardOperatorViewModel(new HandStrengthCardOperator
                        {
                            Operator = @operator
                        }, _undoRedoManager, newCard);
                        newCard.AddItem(operatorViewModel);
                    }

                    // The original card leaves Cards, and each removal records its own reinsert
                    // index for undo.
                    RemoveCard(card);
                }

                // The combined card is placed at the top of the list, not where the selected cards
                // were.
                InsertCard(0, newCard);
                ClearSelection();
                newCard.UnselectAllChildren();
                // Flattening a single-cell card can bring in its own leading operator, which then
                // sits next to the joining operator and is merged here.
                UpdateNotOperators(newCard);
            }
        }

        /// <summary>
        /// Replace each pair of adjacent operators with a single one:
        /// And Not becomes AndNot, Or Not becomes OrNot, any other pair becomes Or
        /// </summary>
        private void UpdateNotOperators(HandStrengthCardViewModel newCard)
        {
            // Starts at 1 because each step compares an item with the one before it.
            for (int i = 1; i < newCard.Items.Count; i++)
            {
                var card = newCard.Items[i];
                var prevCard = newCard.Items[i - 1];

                if (card is HandStrengthCardOperatorViewModel && prevCard is HandStrengthCardOperatorViewModel)
                {
                    HandStrengthOperators currOperator = card.Cast<HandStrengthCardOperatorViewModel>().SelectedOperator;
                    HandStrengthOperators prevOperator = prevCard.Cast<HandStrengthCardOperatorViewModel>().SelectedOperator;
                    // The fallback for any other pair is Or.
                    HandStrengthOperators newOperator = HandStrengthOperators.Or;
                    if (currOperator == HandStrengthOperators.Not && prevOperator == HandStrengthOperators.And)
                    {
                        newOperator = HandStrengthOperators.AndNot;
                    }
                    else if (currOperator == HandStrengthOperators.Not && prevOperator == HandStrengthOperators.Or)
                    {
                        newOperator = HandStrengthOperators.OrNot;
                    }
                    // The merged operator is inserted at i before both originals are removed. For
                    // [X, And, Not, Y] this gives [X, AndNot, Y].
                    newCard.InsertItem(i, new HandStrengthCardOperatorViewModel(new HandStrengthCardOperator
                    {
                        Operator = newOperator
                    }, _undoRedoManager, newCard));

                    newCard.RemoveItem(card);
                    newCard.RemoveItem(prevCard);

                    // Stepping back compensates for the list shrinking by one, so the loop
                    // increment re-examines the item that now follows the merged operator.
                    i--;
                }
            }
        }

        /// <summary>
        /// Ungroup given cards into single cell cards
        /// </summary>
        public void Ungroup(List<HandStrengthCardViewModel> cards)
        {
            // Every cell of every given card becomes its own top-level card, and operators and
            // nesting are discarded. A group of cells P, And, Q yields two cards, P and Q.
            using (new UndoTransaction(_undoRedoManager, "Ungroup"))
            {
                foreach (var cell in cards.SelectMany(x => x.GetAllCells()))
                {
                    HandStrengthCardViewModel newCard = new HandStrengthCardViewModel(null, _undoRedoManager, this);
                    newCard.AddItem(cell);
                    AddCard(newCard);
                }

                //remove only after all selected cards are processed
                cards.ForEach(RemoveCard);
            }
        }

        /// <summary>
        /// Add card to Cards
        /// </summary>
        public void AddCard(HandStrengthCardViewModel card, bool toPushUndo = true)
        {
            // Appends after every existing card, including the trailing empty one.
            InsertCard(Cards.Count, card, toPushUndo);
        }

        /// <summary>
        /// Insert card on given index
        /// </summary>
        public void InsertCard(int index, HandStrengthCardViewModel card, bool toPushUndo = true)
        {
            // When an undo is pushed, it removes this same card instance again.
            if (toPushUndo)
            {
                var tuple = new 
                {
                    card
                };
                // The card is captured through an anonymous object, and the lambda receives the
                // panel as x when the operation runs.
                _undoRedoManager.Push(new UndoRedoOperation<HandStrengthExpressionPanelViewModel>(x => x.RemoveCard(tuple.card)), this);
            }
            Cards.Insert(index, card);
        }

        /// <summary>
        /// Remove card from Cards
        /// </summary>
        public void RemoveCard(HandStrengthCardViewModel card)
        {
            // The index is taken before removal, so undo reinserts the card at its old position.
            // Undo calls InsertCard with the default toPushUndo, so it records a matching removal.
            int index = Cards.IndexOf(card);
            _undoRedoManager.Push(new UndoRedoOperation<HandStrengthExpressionPanelViewModel>(x => x.InsertCard(index, card)), this);
            Cards.Remove(card);
            //select next card
            if (SelectedCard == card)
            {
                SelectedCard = null;
                // Selection moves to the card that took the removed card's place. Removing
                // selected B from [A, B, C] selects C, while removing C from [A, B, C] falls
                // through and selects B, the new last card.
                if (Cards.Count > index)
                {
                    Cards[index].IsSelected = true;
                    SelectedCard = Cards[index];
                }
                else if (Cards.Count > 0)
                {
                    Cards[Cards.Count - 1].IsSelected = true;
                    SelectedCard = Cards[Cards.Count - 1];
                }
            }

            if (SelectedCard != null)
            {
                // Whichever card ends up selected, its first cell is selected too. This assumes
                // the card has at least one cell.
                SelectedCard.GetAllCells().First().IsSelected = true;
            }
        }

        /// <summary>
        /// On card selection initiated
        /// </summary>
        public void OnSelectionInitiated(SelectionInitiatedArgs args)
        {
            // With Control held, only top-level cards toggle: all cell-level selections are
            // cleared, and the clicked card's root flips its IsSelected.
            if (args.IsControlPressed)
            {
                foreach (HandStrengthCardViewModel card in Cards)
                {
                    card.UnselectAllChildren();
                }
                HandStrengthCardViewModel selectedCard = GetRootCard(args.Source);
                selectedCard.IsSelected = !selectedCard.IsSelected;
            }
            else
            {
                // A plain click replaces the selection with the root card and, if a cell was
                // clicked, that cell as well.
                ClearSelection();
                SelectedCard = GetRootCard(args.Source);
                SelectedCard.IsSelected = true;
                if (args.Source is HandStrengthCardCellViewModel)
                {
                    ((object) args.Source).Cast<HandStrengthCardCellViewModel>().IsSelected = true;
                }
            }
            // Marks the event handled so it is not processed again further along.
            args.Handled = true;
        }

        /// <summary>
        /// Update empty card
        /// </summary>
        public void UpdateEmptyCard()
        {
            // Needs at least one card, because Last throws on an empty list.
            HandStrengthCardViewModel last = Cards.Last();
            if (last.IsEmpty)
            {
                // Two empty cards at the end collapse into one.
                if (Cards.Count > 1 && Cards.PrevLast().IsEmpty)
                {
                    Cards.Remove(last);
                }
            }
            else 
            {
                // The last card has content, so a fresh empty card with one cell is appended, and
                // this pushes an undo step.
                AddCard(new HandStrengthCardViewModel(new HandStrengthCard {Items = new List<ProtoObject>{new HandStrengthCardCell()}}, _undoRedoManager, this));
            }
            // Only the final empty card survives. For [A, E1, B], E2 is appended first, then E1 is
            // removed, giving [A, B, E2].
            last = Cards.LastOrDefault(x => x.IsEmpty);
            //Remove unnecessary empty cards
            Cards.Remove(card => card != last && card.IsEmpty);
        }

        /// <summary>
        /// Clear card selection
        /// </summary>
        public void ClearSelection()
        {
            foreach (HandStrengthCardViewModel card in Cards)
            {
                card.IsSelected = false;
                card.UnselectAllChildren();
                SelectedCard = null;
            }
        }

        /// <summary>
        /// Update first card on cards list
        /// </summary>
        public void UpdateFirstCard()
        {
            foreach (HandStrengthCardViewModel card in Cards)
            {
                card.IsFirstItem = false;
            }
            Cards[0].IsFirstItem = true;
        }

        /// <summary>
        /// Returns the top-level card that either is the item or contains it anywhere beneath, or
        /// null when none does.
        /// </summary>
        public HandStrengthCardViewModel GetRootCard(object item)
        {
            return Cards.FirstOrDefault(x => x == item || x.ContainsChild(item));
        }

        /// <summary>
        /// Update IsDefault property
        /// </summary>
        private void UpdateIsDefault()
        {
            IsDefault = Cards.All(x => x.IsEmpty);
        }

        /// <summary>
        /// Union drops duplicates, so a card reported more than once appears once.
        /// </summary>
        public IEnumerable<HandStrengthCardViewModel> GetAllCards()
        {
            return Cards.Union(Cards.SelectMany(x => x.GetAllCards()));
        }

        /// <summary>
        /// Tree levels are reset from the top, with every top-level card at 1 and its children
        /// renumbered from there, before the maximum is taken.
        /// </summary>
        private void UpdateMaxTreeLevel()
        {
            Cards.ForEach(x =>
            {
                x.TreeLevel = 1;
                x.UpdateChildTreeLevels();
            });

            MaxCardsTreeLevel = GetAllCards().MaxOrDefault(x => x.TreeLevel);
        }

        private void UpdateCardsIsRooted()
        {
            Cards.ForEach(x =>
            {
                x.IsRootCard = true;
                // Each top-level card is marked root first, and every card it reports through
                // GetAllCards is then marked non-root.
                x.GetAllCards().ForEach(y => y.IsRootCard = false);
            });
        }

        /// <summary>
        /// Any add, remove or move among the top-level cards changes which card is first, root and
        /// deepest, so all derived flags are recomputed.
        /// </summary>
        private void OnCardsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateCardsIsRooted();
            UpdateFirstCard();
            UpdateMaxTreeLevel();
            UpdateIsDefault();
        }

        private void OnCardChanged(HandStrengthCardViewModel card)
        {
            // Changes to cards that are no longer top-level, such as nested or removed ones, are
            // ignored.
            if (!Cards.Contains(card))
            {
                return;
            }
            // A top-level card may have just become empty or non-empty, so the trailing
            // placeholder is rechecked.
            UpdateEmptyCard();
            UpdateIsDefault();
            UpdateCardsIsRooted();
        }

        private void OnCardTreeChanged(HandStrengthCardViewModel card)
        {
            UpdateMaxTreeLevel();
            UpdateCardsIsRooted();
        }

        /// <summary>
        /// Empty selected cards still count toward the two required here, although GroupSelection
        /// leaves them out.
        /// </summary>
        private bool CanGroupSelection()
        {
            return Cards.CountAtLeast(2, x => x.IsSelected);
        }

        private void AddNot()
        {
            SelectedCard.AddNot();
        }

        /// <summary>
        /// Guards AddNot, which calls into SelectedCard directly.
        /// </summary>
        private bool CanExecuteNot()
        {
            return SelectedCard != null && !SelectedCard.IsEmpty;
        }

        /// <summary>
        /// Enabled only when some selected top-level card holds more than one cell. Single-cell
        /// selected cards are still rebuilt when the command runs.
        /// </summary>
        private bool CanExecuteUngroup()
        {
            return Cards.Any(x => x.IsSelected && !x.ContainsSingleCell);
        }
    }
}
