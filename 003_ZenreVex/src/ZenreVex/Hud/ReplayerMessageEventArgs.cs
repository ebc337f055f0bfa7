/*
 * Declares Prism composite events announcing that a HUD stat item, HUD menu, showdown seat view or
 * showdown board view was moved, or that a dynamic hand arrived, together with their payload
 * classes. Each move payload pairs the moved logical view with a Point offset, and DynamicHandData
 * identifies a hand by game number, room, table window handle and side software.
 */
using System;
using System.Windows;
using ZenreVex.DataView;
using ZenreVex.Hud.Controls;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Hud
{
    public class StatPageItemMovedInHud : CompositePresentationEvent<StatPageItemMovedInHudEventArgs> { }

    public class HudMenuMoved : CompositePresentationEvent<HudMenuMovedEventArgs> { }

    public class ShowdownSeatViewMoved : CompositePresentationEvent<ShowdownSeatViewMovedEventArgs> { }

    public class ShowdownBoardViewMoved : CompositePresentationEvent<ShowdownBoardViewMovedEventArgs> { }

    public class DynamicNewHandReceived : CompositePresentationEvent<DynamicHandData> { }

    public class StatPageItemMovedInHudEventArgs
    {
        public StatPageItemViewLogical StatPageItemViewLogical;
        public Point Delta;
    }

    public class HudMenuMovedEventArgs
    {
        public HudMenuLogical HudMenuLogical;
        public Point Delta;
    }

    public class ShowdownSeatViewMovedEventArgs
    {
        public ShowdownHudSeatViewLogical ViewLogical;
        public Point Delta;
    }

    public class ShowdownBoardViewMovedEventArgs
    {
        public ShowdownHudBoardViewLogical ViewLogical;
        public Point Delta;
    }

    public partial class DynamicHandData
    {
        public long                GameNumber;
        public Rooms               Room;
        /// <summary>
        /// Native-sized integer, so the window handle is held at the platform's pointer width.
        /// </summary>
        public nint                TableHwnd;
        private SideSoftware _sideSoftware;

        public SideSoftware SideSoftware
        {
            get => _sideSoftware;
            set => _sideSoftware = value;
        }
    }
}
