/*
 * Common UI enums: interface languages, four directions, collapse directions and border styles. It
 * also holds a serializable struct laid out like the native window placement record, and a dialog
 * service that searches for or names MultiEntity objects.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
namespace ZenreVex.Common
{
    using System;
    using System.Windows;
    using ZenreVex.Common.UndoRedo.Zenmenia;
    using System.Dynamic;
    public enum Languages
    {
        English,
        Русский
    }

    public enum Directions
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public enum CollapsingDirections
    {
        LeftToRight,
        RightToLeft
    }

    public enum BorderTypes
    {
        Outer,
        LeftOnly,
        TopOnly,
        RightOnly,
        BottomOnly,
        All,
        Inner,
        NoBoder
    }

    /// <summary>
    /// Describes native structure representing window placement
    /// </summary>
    [Serializable]
    public struct WINDOWPLACEMENT
    {
        /// <summary>
        /// The fields follow the order of the Win32 WINDOWPLACEMENT structure. Win32 expects length
        /// to hold the structure size in bytes before the structure is passed to the window
        /// placement calls.
        /// </summary>
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }

}

namespace ZenreVex.Common
{
    public interface IMultiEntityDialogService
    {
        /// <summary>
        /// The search dialog returns an entity of the requested MultiEntity subtype. The name
        /// dialog starts from initialName and returns the string that was entered.
        /// </summary>
        T ShowSearchDialog<T>() where T : MultiEntity;
        string ShowNewNameDialog<T>(string initialName);
    }
}
