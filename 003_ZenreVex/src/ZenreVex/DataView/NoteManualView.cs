using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Resources;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class NoteManualView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        public static BrushCache NotesBrushCache = new BrushCache();

        private ZenreVex.DataModel.Note _note;
        private ZenreVex.Poker.NicknameRoom _nicknameRoom;

        internal System.Windows.Controls.Border Border;
        internal NoteBox NoteBox;
        internal System.Windows.Controls.TextBlock TextBlockDate;
        internal System.Windows.Controls.Separator Separator;

        private bool _contentLoaded;

        public ZenreVex.DataModel.Note Note
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _note;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _note = value;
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

        public bool ShowSeparator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Separator.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.DataModel.Note GetNote()
        {
            Note.NoteBoxData = new NoteDocumentConverter(Player.Nickname).Convert(NoteBox.Document);
            return Note;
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
            Uri resourceLocator = new Uri("/calsalia;component/003_zenrevex/src/zenrevex/dataview/notemanualview.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    Border = (System.Windows.Controls.Border)target;
                    break;
                case 2:
                    NoteBox = (NoteBox)target;
                    break;
                case 3:
                    TextBlockDate = (System.Windows.Controls.TextBlock)target;
                    break;
                case 4:
                    Separator = (System.Windows.Controls.Separator)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
