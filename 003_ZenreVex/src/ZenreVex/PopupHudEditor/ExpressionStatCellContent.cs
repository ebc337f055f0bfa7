/*
 * View model for a stat cell bound to an expression stat. It keeps its displayed Name in step with
 * the entity by subscribing, at construction, to the saved event for expression stats. When a
 * saved stat's Id matches the cell's EntityId, it copies that stat's new name.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Model;
using LogLevel = Gurock.SmartInspect.Level;
using ZenreVex.Common.UndoRedo.Zenmenia;
using static Common.Workflow;

namespace ZenreVex.PopupHudEditor
{
    public class ExpressionStatCellContentViewModel : StatCellContentViewModel<ExpressionStat>
    {
        #region Constructors

        public ExpressionStatCellContentViewModel(StatCellContent<ExpressionStat> model,
            UndoRedoManager undoRedoManager, object parent)
            : base(model, undoRedoManager, parent)
        {
            EventAggregator.GetEvent<MultiEntitySaved<ExpressionStat>>().Subscribe(EvSavedExpressionStat);
        }

        #endregion

        private void EvSavedExpressionStat(ExpressionStat stat)
        {
            if (stat.Id == EntityId)
            {
                this.Name = stat.Name;
            }
        }
    }
}
