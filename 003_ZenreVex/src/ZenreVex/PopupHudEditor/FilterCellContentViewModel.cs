/*
 * View model for a stat cell that shows a filter. It adds nothing to the base stat cell except
 * FilterId for IFilterContainer, which reads and writes the inherited EntityId.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Properties;
using LogLevel = Gurock.SmartInspect.Level;

namespace ZenreVex.PopupHudEditor
{
    public class FilterCellContentViewModel : StatCellContentViewModel<Filter>, IFilterContainer
    {
        #region Constructors
        
        public FilterCellContentViewModel(StatCellContent<Filter> model, UndoRedoManager undoRedoManager, object parent)
            : base(model, undoRedoManager, parent)
        {
        }

        #endregion

        public int FilterId
        {
            get { return EntityId; }
            set { EntityId = value; }
        }
    }
}
