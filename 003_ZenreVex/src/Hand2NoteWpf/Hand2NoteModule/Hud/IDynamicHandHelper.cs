/*
 * Types for hands received as text messages: the message kinds, a helper that turns each received
 * string into a Hand, and the data one message carries.
 */
using System;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;
using ZenreVex.DataView;
using System.Windows;
using ZenreVex.Database;
using ZenreVex.Common;
using System.Windows.Threading;
using Common;
#pragma warning disable 1591
namespace ZenreVex.Hud
{
    public enum DynamicMessageTypes { StartHand, Action, Deal, HandHistory }

    public interface IDynamicHandHelper
    {
        Hand OnReceived(String msg);
    }

    /// <summary>
    /// Along with the message kind, it carries the game number, the table window handle and the
    /// original message text.
    /// </summary>
    public interface IDynamicMessageData
    {
        DynamicMessageTypes Type { get; set; }
        Int64 GameNumber { get; set; }
        IntPtr TableHwnd { get; set; }
        String OriginalMessage { get; set; }
    }
}
#pragma warning restore 1591
