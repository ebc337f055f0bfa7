/*
 * Part of the player notes panel, a StackPanel, that fixes the note width range at 400 minimum and
 * 600 maximum.
 */
namespace ZenreVex.DataView
{
    using System.Windows;
    using System.Windows.Controls;

    using ZenreVex.Common;
    using ZenreVex.PopupHudEditor;
    using ZenreVex.Model;

using ZenreVex.DataView.Services;
    using ZenreVex.Poker;


    public partial class PlayerNotesView : StackPanel
    {
        public const int MinNoteWidth = 400;
        public const int MaxNoteWidth = 600;

    }
}
