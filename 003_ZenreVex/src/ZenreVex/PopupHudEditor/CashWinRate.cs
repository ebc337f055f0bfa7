/*
 * View model for a text cell labelled "Cash WinRate". It adds no state or behaviour of its own: it
 * passes the model, undo manager, parent and setModel flag straight to TextCellContentViewModel
 * and only overrides ToString.
 */
using System.Windows;
using System.Windows.Controls;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

// ReSharper disable UnusedVariable

namespace ZenreVex.PopupHudEditor
{
    public class CashWinRateContentViewModel : TextCellContentViewModel
    {
        #region Constructors

        public CashWinRateContentViewModel(CashWinRateCellContent model,
            UndoRedoManager undoRedoManager, object parent, bool setModel = true)
            : base(model, undoRedoManager, parent, setModel)
        {

        }

        #endregion

        public override string ToString()
        {
            return "Cash WinRate";
        }
    }
}
