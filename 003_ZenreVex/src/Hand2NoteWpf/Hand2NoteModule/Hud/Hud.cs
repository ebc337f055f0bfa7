/*
 * HUD contracts and the enum recording where a hand came from: auto-import, dynamic or replayer.
 * The interfaces find the table window handle for a hand, supply the hero name, verify a table
 * title and extract TableTitleData from one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ZenreVex.Common;
using ZenreVex.FilterEditor;
using ZenreVex.Poker;
using ZenreVex.Model;
using ZenreVex.DataView;
using ZenreVex.DataView.HandList;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.PopupHudEditor;
using ClientServerCommon;
using System.Windows.Interop;
#pragma warning disable 1591
namespace ZenreVex.Hud
{
    public enum HandSources
    { 
        AutoImport,
        Dynamic,
        Replayer
    }

    #region interfaces

    /// <summary>
    /// Returns the window handle of the table a hand was played on, as an IntPtr.
    /// </summary>
    public interface IFindTable
    {
        IntPtr FindTable(Hand hand);
    }

    public interface IHeronameProvider
    {
        String GetHeroname();
    }

    public interface IVerifyTableTitle
    {
        Boolean Verify(String tableTitle);
    }

    public interface ITableTitleDataHelper
    {
        TableTitleData GetData(String tableTitle);
    }
    #endregion
}
#pragma warning restore 1591
