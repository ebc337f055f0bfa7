/*
 * Edits a popup made of stat page tabs: SetModel builds child StatPageViewModels from a Popup
 * model, and GetModel writes the pages and tab layout back into a model. Adding, removing and
 * pasting tabs all go through InsertStatPage and RemoveStatPage, and each of these pushes its
 * inverse onto TabsUndoRedoManager so undo replays the opposite call. Selection flows up from each
 * page through its Selected and Unselected events into SelectedStatPage. Tab placement is held
 * both as one enum and as two mutually exclusive flags, and the flag setters keep the three in
 * step.
 */
namespace ZenreVex.PopupHudEditor
{
    using Common;
    using global::Common;
    using Model;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;
    using ZenreVex.Common.UndoRedo.Zenmenia;

    public partial class PopupViewModel : ViewModelBase<Popup>, IParent, IMultipleFiltersContainer, IMassCloneable
    {
        #region Variables

        /// <summary>
        /// True only while SetModel runs, so the SelectedStatPage setter skips its garbage
        /// collection call during loading.
        /// </summary>
        private bool initInProgress;

        private bool isRootPopup;

        /// <summary>
        /// Holds only tab-level inserts and removals; every page gets its own new UndoRedoManager,
        /// so edits inside a page stay out of this history.
        /// </summary>
        public UndoRedoManager TabsUndoRedoManager = new UndoRedoManager();

        #endregion

        public bool IsRootPopup
        {
            get { return isRootPopup; }

            set { isRootPopup = value; }
        }

        #region Model

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(Popup model)
        {
            // Set before SelectedStatPage is assigned below, so selecting the first page while
            // loading does not call GCHelper.CollectAndLog.
            initInProgress = true;

            // These pages do not pass through InsertStatPage, so this path pushes no undo entries
            // and subscribes to no Selected or Unselected events.
            StatPages = model.StatPages.ToObservableCollection(x => new StatPageViewModel(x, new UndoRedoManager(), this));

            // Null when the model has no pages.
            SelectedStatPage = StatPages.FirstOrDefault();

            Background = model.Background;
            BackgroundColorPicker.SelectedColor = model.Background;

            // The flag setters below also write TabsPlacement; for a BottomLeft model,
            // IsTabsBottom = true sets BottomLeft, then IsTabsVertical = false leaves it because
            // IsTabsBottom is already true.
            IsSmallerTabs = model.IsSmallerTabsSize;
            IsTabsBottom = model.TabsPlacement == PopupTabsPlacement.BottomLeft;
            IsTabsVertical = model.TabsPlacement == PopupTabsPlacement.LeftTop;

            initInProgress = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Popup GetModel(Popup model)
        {
            // The passed model is changed in place and returned; each page builds its own model.
            model.StatPages = StatPages.Select(x => x.GetModel()).ToList();
            model.Background = Background;
            model.IsSmallerTabsSize = IsSmallerTabs;
            model.TabsPlacement = TabsPlacement;
            return model;
        }

        #endregion

        #region Properties

        private ObservableCollection<StatPageViewModel> statPages;

        public ObservableCollection<StatPageViewModel> StatPages
        {
            get { return statPages; }

            set
            {
                statPages = value;
                RaisePropertyChanged("StatPages");
            }
        }

        public StatPageViewModel FirstStatPage => StatPages.FirstOrDefault();

        private StatPageViewModel selectedStatPage;

        public StatPageViewModel SelectedStatPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedStatPage; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Computed before the field is overwritten, so it compares against the old page;
                // it is true only outside SetModel and only when the selection really changes.
                bool tryToCollect = !initInProgress && value != selectedStatPage;
                selectedStatPage = value;

                // Keeps the page's own flag in step; a null value clears the selection without
                // touching the previous page's IsSelected.
                if (value != null && !value.IsSelected)
                {
                    value.IsSelected = true;
                }

                RaisePropertyChanged("SelectedStatPage");

                if (tryToCollect)
                {
                    // Runs after the change notification, so bindings move to the new page before
                    // the collection.
                    GCHelper.CollectAndLog();
                }
            }
        }

        private PopupTabsPlacement tabsPlacement;

        public PopupTabsPlacement TabsPlacement
        {
            get { return tabsPlacement; }

            set
            {
                tabsPlacement = value;
                RaisePropertyChanged("TabsPlacement");
            }
        }

        private bool isSmallerTabs;

        public bool IsSmallerTabs
        {
            get { return isSmallerTabs; }

            set
            {
                isSmallerTabs = value;
                RaisePropertyChanged("IsSmallerTabs");
            }
        }

        private string background;

        public string Background
        {
            get { return background; }

            set
            {
                background = value;
                RaisePropertyChanged("Background");
            }
        }

        private ColorPickerViewModel backgroundColorPicker;

        public ColorPickerViewModel BackgroundColorPicker
        {
            get { return backgroundColorPicker; }

            set
            {
                backgroundColorPicker = value;
                RaisePropertyChanged("BackgroundColorPicker");
            }
        }

        private bool isTabsVertical;

        public bool IsTabsVertical
        {
            get { return isTabsVertical; }

            set
            {
                // The field is written first so the nested IsTabsBottom setter reads the new
                // value: setting true clears IsTabsBottom, whose false branch then leaves
                // placement alone, and LeftTop is set; setting false falls back to TopLeft unless
                // bottom placement is on.
                isTabsVertical = value;

                if (value)
                {
                    IsTabsBottom = false;
                    TabsPlacement = PopupTabsPlacement.LeftTop;
                }
                else if (!IsTabsBottom)
                    TabsPlacement = PopupTabsPlacement.TopLeft;

                RaisePropertyChanged("IsTabsVertical");
            }
        }

        private bool isTabsBottom;

        public bool IsTabsBottom
        {
            get { return isTabsBottom; }

            set
            {
                // Mirrors IsTabsVertical: the field is written first so the nested setter sees it,
                // and clearing both flags yields TopLeft.
                isTabsBottom = value;
                if (value)
                {
                    IsTabsVertical = false;
                    TabsPlacement = PopupTabsPlacement.BottomLeft;
                }
                else if (!IsTabsVertical)
                    TabsPlacement = PopupTabsPlacement.TopLeft;

                RaisePropertyChanged("IsTabsBottom");
            }
        }

        #endregion

        #region Command

        public ICommand AddNewTabCommand { get; set; }

        public RelayCommand<StatPageViewModel> RemoveTabCommand { get; set; }

        public RelayCommand<StatPageViewModel> PasteCommand { get; set; }

        public RelayCommand<StatPageViewModel> MassClonePageCommand
        {
            get
            {
                return new RelayCommand<StatPageViewModel>(
                    x =>
                    {
                        // Zero ids are dropped and duplicates removed before the dialog sees them;
                        // a null result leaves the popup unchanged.
                        var dialogResult =
                            Workflow.Get<IMassCloneDialogService>().ShowDialog(
                                x.GetFilterIds().NotEqual(0).Distinct().ToList());

                        if (dialogResult != null)
                        {
                            var massCloneHelper = new MassCloneHelper();
                            // Only the title is copied. The items are cloned with one shared
                            // MassCloneHelper and appended. IsSelected is set before AddStatPage,
                            // so the new tab becomes SelectedStatPage when it is inserted.
                            var newStatPage = new StatPageViewModel(new StatPage { Title = x.Title }, new UndoRedoManager(), this);
                            newStatPage.IsSelected = true;

                            x.StatPageItems.Select(
                                item => item.MassClone(dialogResult, newStatPage, massCloneHelper))
                                .Cast<StatPageItemViewModel>()
                                .ForEach(item => newStatPage.AddItem(item, true));

                            AddStatPage(newStatPage);
                        }
                    },
                    x => x != null && x.GetFilterIds().Any());
            }
        }

        public ICommand TabsUndoCommand
        {
            get
            {
                // A new command is built on each get, and availability is read live from
                // TabsUndoRedoManager.
                return new RelayCommand(
                    TabsUndoRedoManager.Undo,
                    () => TabsUndoRedoManager.HasUndoOperations);
            }
        }

        public ICommand TabsRedoCommand
        {
            get
            {
                return new RelayCommand(
                    TabsUndoRedoManager.Redo,
                    () => TabsUndoRedoManager.HasRedoOperations);
            }
        }

        /// <summary>
        /// Disabled for the placement already in effect.
        /// </summary>
        public RelayCommand<PopupTabsPlacement> SwitchTabsPlacementCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<PopupTabsPlacement>(SwitchTabsPlacementExecute, x => TabsPlacement != x); }
        }

        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initCommands()
        {
            AddNewTabCommand = new RelayCommand(AddNewTab);
            RemoveTabCommand = new RelayCommand<StatPageViewModel>(RemoveTab);
            PasteCommand = new RelayCommand<StatPageViewModel>(
                x =>
                {
                    // The paste goes before the given page. With a null page, or one not in the
                    // list, it goes at the end. For example, with three pages and x at index 1,
                    // the pasted page takes index 1 and x moves to 2. The clipboard page is cloned
                    // through its model, so the copy shares no state with it.
                    var index = x != null ? StatPages.IndexOf(x) : StatPages.Count;
                    if (index < 0)
                    {
                        index = StatPages.Count;
                    }

                    InsertStatPage(index,
                        new StatPageViewModel(
                            Buffer.GetData<StatPageViewModel>().GetModel().Clone(),
                            new UndoRedoManager(), this));
                },
                statPage => Buffer.GetData<StatPageViewModel>() != null);
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchTabsPlacementExecute(PopupTabsPlacement placement)
        {
            // The enum is set first, and the flag setters may pass through an interim value. From
            // BottomLeft to LeftTop, IsTabsBottom = false briefly sets TopLeft because the
            // vertical flag is still false, then IsTabsVertical = true settles on LeftTop.
            TabsPlacement = placement;
            IsTabsBottom = placement == PopupTabsPlacement.BottomLeft;
            IsTabsVertical = placement == PopupTabsPlacement.LeftTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNewTab()
        {
            // The insert's undo entry is recorded inside this named transaction.
            using (new UndoTransaction(TabsUndoRedoManager, "AddNewTab"))
            {
                var newStatPage = new StatPageViewModel(new StatPage { Title = "New tab" }, new UndoRedoManager(), this);
                AddStatPage(newStatPage);
                // Set after AddStatPage, so the page's Selected and Unselected events already have
                // this popup's handlers attached.
                newStatPage.IsSelected = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveTab(StatPageViewModel statPage)
        {
            using (new UndoTransaction(TabsUndoRedoManager, "RemoveTab"))
            {
                // A page not in the list returns early, before any undo entry is pushed.
                var index = StatPages.IndexOf(statPage);
                if (index < 0)
                {
                    return;
                }

                RemoveStatPage(statPage);

                // Selects the page that slid into the removed slot, or else the one before it.
                // Removing C from A, B, C leaves a count of 2, which is not above index 2, so B is
                // selected. Removing the only page selects nothing.
                if (StatPages.Count > index)
                {
                    StatPages[index].IsSelected = true;
                }
                else if (index > 0)
                {
                    StatPages[index - 1].IsSelected = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddStatPage(StatPageViewModel statPage)
        {
            InsertStatPage(StatPages.Count, statPage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertStatPage(int index, StatPageViewModel statPage)
        {
            // The inverse action is pushed before the list changes; undoing it calls
            // RemoveStatPage on this same page.
            TabsUndoRedoManager.Push<PopupViewModel>(
                popup => popup.RemoveStatPage(statPage), this, "InsertStatPage");

            StatPages.Insert(index, statPage);

            statPage.Selected += OnStatPageSelected;
            statPage.Unselected += OnStatPageUnselected;

            // A page that arrives already selected becomes SelectedStatPage at once.
            if (statPage.IsSelected)
            {
                SelectedStatPage = statPage;
            }

            ((ViewModelBase)statPage).Parent = this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveStatPage(StatPageViewModel statPage)
        {
            // The index is captured before removal, so undo reinserts the page at its original
            // position.
            int index = StatPages.IndexOf(statPage);

            TabsUndoRedoManager.Push<PopupViewModel>(
                popup => popup.InsertStatPage(index, statPage), this, "RemoveStatPage");

            StatPages.Remove(statPage);

            // Unsubscribing stops a removed page from changing SelectedStatPage; the current
            // selection is not cleared here.
            statPage.Selected -= OnStatPageSelected;
            statPage.Unselected -= OnStatPageUnselected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Thickness GetNonWorkingAreaThickness()
        {
            // Margins of the area taken by the tab strip. Only top placement honours
            // IsSmallerTabs, with 20 instead of 35. Any placement other than TopLeft and LeftTop
            // gets the 50-unit bottom margin.
            if (TabsPlacement == PopupTabsPlacement.TopLeft)
            {
                //top 
                return IsSmallerTabs ? new Thickness(2, 20, 2, 2) : new Thickness(2, 35, 2, 2);
            }

            if (TabsPlacement == PopupTabsPlacement.LeftTop)
            {
                //left 
                return new Thickness(50, 2, 2, 2);
            }
            //bottom
            return new Thickness(2, 2, 2, 50);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStatPageUnselected(StatPageViewModel obj)
        {
            SelectedStatPage = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStatPageSelected(StatPageViewModel obj)
        {
            SelectedStatPage = obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBackgroundColorSelected(string color)
        {
            Background = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IEnumerable<object> GetChildren()
        {
            return StatPages;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IEnumerable<int> GetFilterIds()
        {
            // Flattened ids from every page; unlike the dialog input above, zeros and duplicates
            // are kept.
            return StatPages.SelectMany(x => x.GetFilterIds());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IEnumerable<IFilterContainer> GetAllFilterContainers()
        {
            return StatPages.SelectMany(x => x.GetAllFilterContainers());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
        {
            // Only the pages are carried over, and the new Popup model starts from its defaults.
            // Each cloned page is added with AddStatPage, so the new popup's TabsUndoRedoManager
            // records an insert for each page.
            var newPopup = new PopupViewModel(new Popup(), parent);

            StatPages.ForEach(x => newPopup.AddStatPage((StatPageViewModel)x.MassClone(dialogResult, newPopup, massCloneHelper)));

            return newPopup;
        }
        #endregion
    }
}
