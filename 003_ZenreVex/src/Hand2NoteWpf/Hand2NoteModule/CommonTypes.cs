/*
 * Small shared result structs and contracts used across the program. The hand evaluators take no
 * arguments and return value structs for draws, high cards and pairs, so the cards must be given
 * to an implementation before Evaluate or GetPairType is called. IActionHitsStatRanges checks a
 * player's statistics against filter ranges. The rest are UI contracts for selection, focus,
 * alignment, drag and drop, search, folder trees, worker progress, undo/redo, sorting and font
 * options. Search is split into ISearchHitPolicy, which scores text against the searched string,
 * and ISearchableItem or ISearchableFolder, which store the resulting hit flags and priority.
 */
using System;
using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.DataView.Reports;
using ZenreVex.Import.Entities;
using ZenreVex.ParseAndProcess;

namespace ZenreVex
{
    /// <summary>
    /// The boolean flags are separate fields with nothing in the struct making them exclusive, so
    /// one evaluation can report several draw kinds at once. GutshotOut is an int that goes with
    /// the Gutshot flag.
    /// </summary>
    public struct DrawEvaluationResult { 
        public bool AhighInFDro, FlushDraw, StraightDraw, Backdoor, Gutshot;
        public int GutshotOut;
    }

    public interface IDrawEvaluate
    {
        DrawEvaluationResult Evaluate();
    }

    /// <summary>
    /// A default value has every flag false and a default Card. Code that reads HighCard should
    /// first check that the evaluation marked IsHighCard.
    /// </summary>
    public struct HighCardEvalRes
    {
        public bool IsHighCard, TwoOvercards, OneOvercards, NoOvercards;
        public Card HighCard;
    }

    public interface IHightCardEvaluate
    {
        HighCardEvalRes Evaluate();
    }

    /// <summary>
    /// PairType and KickerIndex have no validity flag of their own, so they are meaningful only
    /// together with IsPair.
    /// </summary>
    public struct PairEvalRes
    {
        public bool IsPair;
        public PairTypes PairType;
        public int KickerIndex;
    }

    public interface IPairEvaluate
    {
        PairEvalRes GetPairType();
    }

    public interface IActionHitsStatRanges
    {
        /// <summary>
        /// Answers whether the player named by nickname, in the given room and game type, falls
        /// within the listed stat ranges. The statistics come from the supplied
        /// PlayersStatisticsData rather than being looked up.
        /// </summary>
        bool Hits(String nickname, List<FilterStatRange> fliterStatRanges, Rooms room, GameTypeOption gametypeOption, DataModel.PlayersStatisticsData psd);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// Bundles a WPF horizontal and vertical alignment into one value so both can be stored or
    /// passed together.
    /// </summary>
    public struct Alignment
    {
        public System.Windows.HorizontalAlignment Horizontal;
        public System.Windows.VerticalAlignment Vertical;
    }

    public interface IDependsOnDropTarget
    {
        void OnDragOver(System.Windows.FrameworkElement dropTarget);
    }

    public interface IAlignable
    {
        System.Windows.HorizontalAlignment HorizontalAlignment { get; set; }

        System.Windows.VerticalAlignment VerticalAlignment { get; set; }
    }

    /// <summary>
    /// CopyFrom returns nothing, so the implementing instance takes on the values of obj in place
    /// rather than producing a new object.
    /// </summary>
    public interface ICopyable<T>
    {
        void CopyFrom(T obj);
    }

    /// <summary>
    /// Both sizes have setters, so the view side can write measured ActualWidth and ActualHeight
    /// into the implementing object.
    /// </summary>
    public interface IActualSizeObserver
    {
        double ActualWidth { get; set; }
        double ActualHeight { get; set; }
    }

    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }

    public interface IMultiEntityEditorService<T> where T : MultiEntity
    {
        void ShowEditor(T entity);
        T ShowEditorDialog(T entityToEdit);
    }

    public interface IParentPopupClosedObserver
    {
        void OnParentPopupClosed();
    }

    public interface IFocusable
    {
        bool IsFocused { get; set; }
    }

    /// <summary>
    /// Adds Selected and Unselected events to the IsSelected flag. T is covariant, so an
    /// ISelectable&lt;Derived&gt; can be used where an ISelectable&lt;Base&gt; is expected.
    /// </summary>
    public interface ISelectable<out T> : ISelectable
    {
        event Action<T> Unselected;
        event Action<T> Selected;
    }

    /// <summary>
    /// Maps a WPF point to whatever drawn element lies under it, returned as an untyped object.
    /// </summary>
    public interface IDrawnElementsHitTester
    {
        Object GetHitedDrawnElement(System.Windows.Point point);
    }

    /// <summary>
    /// Both callbacks receive the same game type and profile id; they differ only in which change
    /// the dialog reports.
    /// </summary>
    public interface ISwitchProfileDialogObserver
    {
        void OnProfileSwitched(GameTypeOption gameType, int profileId);
        void OnGameTypeSwitched(GameTypeOption gameType, int profileId);
    }
}

namespace ZenreVex.Common.SearchDialog
{
    public interface ISearchBoxObserver
    {
        void OnSearchStarted();
        void OnSearchCompleted();
        void OnSearchedTextChanged(String searchedText);
    }
}

namespace ZenreVex.Common.SearchDialog
{
    public interface ISearchMultiEntityService<T> where T : MultiEntity
    {
        T Search(String initialSearchStroke);
    }

    /// <summary>
    /// Policy assigns each string priority accroding to search string
    /// </summary>
    public interface ISearchHitPolicy
    {
        /// <summary>
        /// Returns an int priority for text measured against the searched string. The exact scale
        /// is left to the policy.
        /// </summary>
        int GetHitSearchedTextPriority(String text, String searchedText);
    }


    /// <summary>
    /// SearchableText is read-only input, while HitsSearchCriteria and SearchPriority are settable.
    /// A search therefore writes its result back into each item instead of returning a separate
    /// list.
    /// </summary>
    public interface ISearchableItem
    {
        string SearchableText { get; }
        bool HitsSearchCriteria { get; set; }
        int SearchPriority { get; set; }
    }

    public interface ISearchableItemsProvider
    {
        IEnumerable<ISearchableItem> GetSearchableItems();
    }

    /// <summary>
    /// Folders nest recursively through GetChildSearhableFolders, and each folder exposes its own
    /// items. HasSearchHitedItems is settable so a search can mark folders that contain hits.
    /// </summary>
    public interface ISearchableFolder
    {
        IEnumerable<ISearchableFolder> GetChildSearhableFolders();
        IEnumerable<ISearchableItem> GetChildSearchableItems();
        Boolean HasSearchHitedItems { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface IRangeChangedObserver
    {
        void OnRangeChanged(Range range);
    }
}

namespace ZenreVex.Common
{
    public interface IDragSource
    {
        Object GetDragData();
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// OnDragOver returns a bool for each object dragged over the receiver, and Receive is the
    /// separate call that takes the object on drop.
    /// </summary>
    public interface IDropReceiver<T>
    {
        bool OnDragOver(T obj);
        void Receive(T obj);
    }
}

namespace ZenreVex.Common
{
    public interface IKeyUpDownObserver
    {
        void OnKeyArrowUpDown();
        void OnKeyArrowDownDown();
    }
}

namespace ZenreVex.Common
{
    public interface IMultiEntityContainer
    {
        int EntityId { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface ISearchEntityService<T>
    {
        T Search();
    }
}

namespace ZenreVex.Common
{
    public interface IHandsProvider
    {
        Hand GetHand(int idInDatase);
    }
}

namespace ZenreVex.Common
{
    public interface IPlayerDialogObserver
    {
        void OnPlayerSelected(NicknameRoom player);
        void OnPlayerAliasSelected(PlayerAlias alias);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// A tree node that knows its parent folder and its partial path. Calling Select() with no
    /// argument passes true. Clone takes an undo/redo manager, a parent folder and an observer, so
    /// the copy is created already wired to a given folder and observer rather than to the
    /// original's.
    /// </summary>
    public interface ITreeItem : ISelectable, global::Common.IHasParent
    {
        String GetPartialPath();
        FolderTreeItem ParentFolder { get; set; }
        void Select(bool toSelect = true);
        void OnDeleted();
        ITreeItem Clone(UndoRedo.Zenmenia.UndoRedoManager undoRedoManager, FolderTreeItem parentFolder, ITreeObserver observer);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// OnItemMoved reports both the origin and the destination folder, and OnFolderRenamed passes
    /// the previous name. Together these let an observer find entries stored under the old location
    /// or name.
    /// </summary>
    public interface ITreeObserver
    {
        void OnItemMoved(ITreeItem treeItem, FolderTreeItem origin, FolderTreeItem destination);
        void OnFolderDeleted(FolderTreeItem folder);
        void OnFolderCreated(FolderTreeItem folder);
        void OnFolderRenamed(FolderTreeItem folder, String previousFolderName);
    }
}

namespace ZenreVex.Common
{
    public interface IDragObserver
    {
        void OnDragCompleted();
        void OnDragStarted();
        void OnDragDelta();
    }

    /// <summary>
    /// At drag start it gets the element's actual size. Each delta carries the shift plus the
    /// thumb's alignment, so the implementation can tell which edge or corner is being dragged.
    /// </summary>
    public interface IDragObserverViewModel
    {
        void OnDragStarted(Double actualWidth, Double actualHeight);
        void OnDragCompleted();
        void OnDragDelta(Double shiftX, Double shiftY, System.Windows.HorizontalAlignment thumbHorizontalAlignment, System.Windows.VerticalAlignment thumbVerticalAlightment);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// Adds GotFocus and LostFocus events to the IsFocused flag, with T covariant as in
    /// ISelectable&lt;T&gt;.
    /// </summary>
    public interface IFocusable<out T> : IFocusable
    {
        event Action<T> GotFocus;
        event Action<T> LostFocus;
    }
}

namespace ZenreVex.Common
{
    public interface IHasFontOptions
    {
        FontOptions FontOptions { get; set; }
    }

    public interface IHasFontOptionsViewModel
    {
        FontOptionsViewModel FontOptions { get; set; }
    }

    public partial interface IHasTemplatableFontOptionsViewModel
    {
        /// <summary>
        /// Exposes font options wrapped in a TemplatableViewModel that pairs the FontOptions model
        /// with its FontOptionsViewModel.
        /// </summary>
        TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions { get; set; }
    }

    public interface IHasIsDisplayOptionsHidden
    {
        bool IsDisplayOptionsHidden { get; set; }
    }

    public interface IHasAlignment
    {
        System.Windows.VerticalAlignment VerticalAlignment { get; set; }
        System.Windows.HorizontalAlignment HorizontalAlignment { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface IFilterContainer
    {
        int FilterId { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface IMultipleFiltersContainer
    {
        IEnumerable<int> GetFilterIds();
    }
}

namespace ZenreVex.Common
{
    public interface ISelectionScope
    {
        void OnSelectionInitiated(SelectionInitiatedArgs args);
    }
}

namespace ZenreVex.Common
{
    public interface ISelectableEntityViewModelObserver<T>
    {
        void OnSelectedChanged(SelectableEntityViewModel<T> entityVm);
    }
}

namespace ZenreVex.Common
{
    public interface IMultipleDragSource
    {
        List<Object> GetDragDatas();
    }
}

namespace ZenreVex.Common
{
    public interface IKeyboardScope
    {
        /// <returns>Returns true if event Handled should be Set to true</returns>
        bool OnKeyPressed(System.Windows.Input.KeyEventArgs e);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// Reports worker progress through four events (Started, Stopping, Stopped, Completed) and
    /// read-only state. A listener can subscribe to the events and read the description,
    /// percentage, details and elapsed time.
    /// </summary>
    public interface IWorkerProgressProvider
    {
        event Action Started;
        event Action Stopping;
        event Action Stopped;
        event Action Completed;
        String CurrentOperationDescription { get; }
        bool PerformingProgresslessOperation { get; }
        double ProgressPercents { get; }
        String ProgressDetails { get; }
        TimeSpan ElapsedTime { get; }
    }
}

namespace ZenreVex.Common
{
    public interface IHasPopup
    {
        Model.Popup Popup { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface IHasUndoRedoCommands
    {
        System.Windows.Input.ICommand UndoCommand { get; set; }
        System.Windows.Input.ICommand RedoCommand { get; set; }
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// An IComparer that also carries a ListSortDirection, so the same sorter object can be
    /// switched between ascending and descending.
    /// </summary>
    public interface ICustomSorter : System.Collections.IComparer
    {
        System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }
}

namespace ZenreVex.Common
{
    public interface IHasDisplayOptionsViewModel
    {
        PopupHudEditor.DisplayOptionsViewModel DisplayOptions { get; set; }
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// Turns any object into a string for logging; each implementation chooses the format.
    /// </summary>
    public interface ILogConverter
    {
        String Convert(Object obj);
    }
}

namespace ZenreVex.Common
{
    /// <summary>
    /// Exposes font options wrapped in Model.Templatable, in contrast to IHasFontOptions, which
    /// holds a plain FontOptions.
    /// </summary>
    public interface IHasTemplatableFontOptions
    {
        Model.Templatable<Common.FontOptions> TemplatableFontOptions { get; set; }
    }

    /// <summary>
    /// Returns a sequence of players, each identified by nickname and room.
    /// </summary>
    public interface IPlayersProvider
    {
        IEnumerable<NicknameRoom> GetPlayers();
    }
}
