using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class NotesContainerManualView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        private readonly double _columnWidth;
        private readonly double _newLineHandMinWidth;

        private string _noteGroupTitle;
        private Guid _noteGroupId;
        private ZenreVex.Poker.NicknameRoom _nicknameRoom;

        public List<ZenreVex.DataModel.Note> InitialNotes;
        public bool IsLoaded;

        internal TextBlock tbNoteGroup;
        internal ContentControl QuickNotesContentControl;
        internal Border NotesBorder;
        internal ItemsControl NotesItemsControl;

        private bool _contentLoaded;

        public string NoteGroupTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _noteGroupTitle;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _noteGroupTitle = value;
            }
        }

        public Guid NoteGroupId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _noteGroupId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _noteGroupId = value;
            }
        }

        public ZenreVex.Poker.NicknameRoom Player
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _nicknameRoom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _nicknameRoom = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotesContainerManualView_OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= NotesContainerManualView_OnLoaded;
            InitialNotes.ForEach(delegate(ZenreVex.DataModel.Note x)
            {
                DispatcherHelper.Invoke(() => AddNoteView(x), System.Windows.Threading.DispatcherPriority.Background);
            });
            DispatcherHelper.Invoke(delegate
            {
                IsLoaded = true;
            }, System.Windows.Threading.DispatcherPriority.Background);
            AddNoteView(GetNewNote(), 0);
            SaveNotesInWindowHelper.GetInstance(UIElementExtensions.FindParentLogical<System.Windows.Window>(this)).AddNotesContainer(this);
        }

        public IEnumerable<NoteManualView> NoteViews
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NotesItemsControl.Items.OfType<NoteManualView>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NoteManualView AddNoteView(ZenreVex.DataModel.Note note)
        {
            return AddNoteView(note, NotesItemsControl.Items.Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NoteManualView AddNoteAtTheBeginning(ZenreVex.DataModel.Note note)
        {
            NoteManualView noteManualView = NoteViews.FirstOrDefault();

            if (noteManualView == null || !noteManualView.NoteBox.IsEmpty)
            {
                return AddNoteView(note, 0);
            }
            else
            {
                return AddNoteView(note, 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NoteManualView AddNoteView(ZenreVex.DataModel.Note note, int index)
        {
            NoteManualView noteView = new NoteManualView(note, Player, _columnWidth, _newLineHandMinWidth);
            noteView.NoteBox.IsEmptyChanged += NoteBox_OnIsEmptyChanged;
            
            NotesItemsControl.Items.Insert(index, noteView);

            NoteManualView predecessor = NoteViews.ElementAtOrDefault(index - 1);

            if (predecessor != null)
            {
                predecessor.ShowSeparator = true;
            }
            else if (NoteViews.ElementAtOrDefault(index + 1) != null)
            {
                noteView.ShowSeparator = true;
            }

            noteView.Loaded += noteView_Loaded;
            
            return noteView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void noteView_Loaded(object sender, RoutedEventArgs e)
        {
            NoteManualView noteView = (NoteManualView)sender;
            noteView.NoteBox.AdjustMinWidthToHandViews();
            noteView.Loaded -= noteView_Loaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZenreVex.DataModel.Note GetNewNote()
        {
            return new ZenreVex.DataModel.Note
            {
                NoteGroupId = NoteGroupId,
                NoteGroupName = NoteGroupTitle
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoteBox_OnIsEmptyChanged(NoteBox noteBox)
        {
            if (NoteViews.All(x => !x.NoteBox.IsEmpty))
            {
                AddNoteView(GetNewNote(), 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RequiresSave()
        {
            List<NoteManualView> nonEmptyNoteManualViews = NoteViews.Where(x => !x.NoteBox.IsEmpty).ToList();

            // If any note is either new or removed, there is a need to save new data
            if (nonEmptyNoteManualViews.Count != InitialNotes.Count)
            {
                return true;
            }

            // If any of the notes orders has changed, there is a need to save new data
            foreach (NoteManualView noteManualView in nonEmptyNoteManualViews)
            {
                if (nonEmptyNoteManualViews.IndexOf(noteManualView) != InitialNotes.IndexOf(noteManualView.Note))
                {
                    return true;
                }

                if (noteManualView.NoteBox.IsDirty)
                {
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ZenreVex.DataModel.Note> GetNotes()
        {
            if (!IsLoaded)
            {
                return InitialNotes;
            }

            return NoteViews.Where(x => !x.NoteBox.IsEmpty).Select(x => x.GetNote());
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/calsalia;component/003_zenrevex/src/zenrevex/dataview/notescontainermanualview.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    tbNoteGroup = (TextBlock)target;
                    break;
                case 2:
                    QuickNotesContentControl = (ContentControl)target;
                    break;
                case 3:
                    NotesBorder = (Border)target;
                    break;
                case 4:
                    NotesItemsControl = (ItemsControl)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNewQuickNote(QuickNoteAddedEventArgs e)
        {
            if (NoteGroupId != e.NoteGroupId)
            {
                return;
            }

            AddNoteAtTheBeginning(e.Note);
        }
    }
}
